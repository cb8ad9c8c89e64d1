/*
 * Holds the single seat ID for a request that cancels a table combination, next to the usual
 * ViewTag.
 */
using LorveZo.DataTransportObject;


namespace DtoMapDtoModel
{

	/// <summary>
	/// 取消合并桌台视图模型:RequestCancelCombineDeskDTOViewModel...
	/// </summary>
	public class RequestCancelCombineDeskDTOViewModel : NotifyObject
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
		public RequestCancelCombineDeskDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
		}
		///<summary>
		///座位ID
		///</summary>
		private string seat_id = null;
		/// <summary>
		/// The event name "Seat_Id" keeps the underscore, so it must match this exact property
		/// name.
		/// </summary>
		public string Seat_Id
		{
			get { return seat_id; }
			set { seat_id = value;RaisePropertyChangedEvent("Seat_Id"); }
		}

	}

}
