/*
 * Carries the room ID used to request the seats of one area before combining tables.
 */
using LorveZo.DataTransportObject;


namespace DtoMapDtoModel
{

	/// <summary>
	/// 初始化指定区域座位信息视图模型:RequestCombineDeskInitSeatDTOViewModel...
	/// </summary>
	public class RequestCombineDeskInitSeatDTOViewModel : NotifyObject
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
		public RequestCombineDeskInitSeatDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
		}
		///<summary>
		///请求参数 --包厢ID
		///</summary>
		private string roomid = null;
		/// <summary>
		/// Null until assigned; nothing here rejects an empty or missing ID.
		/// </summary>
		public string RoomId
		{
			get { return roomid; }
			set { roomid = value;RaisePropertyChangedEvent("RoomId"); }
		}

	}

}
