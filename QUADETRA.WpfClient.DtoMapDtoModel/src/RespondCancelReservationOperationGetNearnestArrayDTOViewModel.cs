/*
 * Holds one entry of a recent cancellation-reason list: a reason string next to the ViewTag.
 */
using LorveZo.DataTransportObject;

namespace DtoMapDtoModel
{
	/// <summary>
	/// 最近取消原因视图模型:RespondCancelReservationOperationGetNearnestArrayDTOViewModel...
	/// </summary>
	public class RespondCancelReservationOperationGetNearnestArrayDTOViewModel : NotifyObject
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
		public RespondCancelReservationOperationGetNearnestArrayDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
		}
		/// <summary>
		/// Null until filled; each entry carries only this one text field.
		/// </summary>
		private string cancelreason = null;
		public string CancelReason
		{
			get { return cancelreason; }
			set { cancelreason = value;RaisePropertyChangedEvent("CancelReason"); }
		}
	}
}
