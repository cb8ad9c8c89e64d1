/*
 * Holds a list of recent cancellation-reason entries plus a separate CancelCause string. The
 * constructor creates an empty list, so Logs is not null after construction.
 */
using System.Collections.Generic;
using LorveZo.DataTransportObject;

namespace DtoMapDtoModel
{
	/// <summary>
	/// 最近的取消原因视图模型:RespondCancelReservationOperationGetNearnestDTOViewModel...
	/// </summary>
	public class RespondCancelReservationOperationGetNearnestDTOViewModel : NotifyObject
	{
		private object viewtag = null;
		public object ViewTag
		{
			get { return viewtag; }
			set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); }
		}

		/// <summary>
		///构造函数
		/// </summary>
		public RespondCancelReservationOperationGetNearnestDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
			// Written to the field directly, so no "Logs" event fires during construction.
			logs = new List<RespondCancelReservationOperationGetNearnestArrayDTOViewModel>();
		}
		private List<RespondCancelReservationOperationGetNearnestArrayDTOViewModel> logs = null;
		/// <summary>
		/// A plain List&lt;T&gt; raises no collection notifications, so items added to it stay
		/// unseen by listeners; only assigning a new list through this setter raises "Logs".
		/// </summary>
		public List<RespondCancelReservationOperationGetNearnestArrayDTOViewModel> Logs
		{
			get { return logs; }
			set { logs = value;RaisePropertyChangedEvent("Logs"); }
		}

		private string cancelcause = null;
		/// <summary>
		/// Unrelated to the entries in Logs; it is stored and announced on its own.
		/// </summary>
		public string CancelCause
		{
			get { return cancelcause; }
			set { cancelcause = value;RaisePropertyChangedEvent("CancelCause"); }
		}
	}
}
