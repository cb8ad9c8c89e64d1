/*
 * Carries the filter for a hall seat query: page and limit, room ID, seat capacity, active flag
 * and seat ID. Every value is a string that starts as null, and each setter announces its property
 * by name.
 */
using LorveZo.DataTransportObject;


namespace DtoMapDtoModel
{

	/// <summary>
	/// 大厅座位信息视图模型:RequestHallSeatDTOViewModel...
	/// </summary>
	public class RequestHallSeatDTOViewModel : NotifyObject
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
		public RequestHallSeatDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
		}
		///<summary>
		///当前页
		///</summary>
		private string page = null;
		/// <summary>
		/// Unlike the int Page in PagingDTOViewModel, this is text, so a page of 2 is stored as
		/// "2".
		/// </summary>
		public string Page
		{
			get { return page; }
			set { page = value;RaisePropertyChangedEvent("Page"); }
		}

		///<summary>
		///限制条数
		///</summary>
		private string limit = null;
		/// <summary>
		/// Also text; nothing here checks that it is numeric or positive.
		/// </summary>
		public string Limit
		{
			get { return limit; }
			set { limit = value;RaisePropertyChangedEvent("Limit"); }
		}

		///<summary>
		///包厢ID
		///</summary>
		private string roomid = null;
		public string RoomId
		{
			get { return roomid; }
			set { roomid = value;RaisePropertyChangedEvent("RoomId"); }
		}

		///<summary>
		///人数
		///</summary>
		private string maximum = null;
		/// <summary>
		/// Text capacity, compared by the caller if at all; "4" and "04" are different strings
		/// here.
		/// </summary>
		public string Maximum
		{
			get { return maximum; }
			set { maximum = value;RaisePropertyChangedEvent("Maximum"); }
		}

		///<summary>
		///是否使用--1 可用 0 不可用
		///</summary>
		private string active = null;
		/// <summary>
		/// Stored as given, so a value other than "1" or "0" is kept without complaint.
		/// </summary>
		public string Active
		{
			get { return active; }
			set { active = value;RaisePropertyChangedEvent("Active"); }
		}

		///<summary>
		///桌台ID
		///</summary>
		private string seatid = null;
		/// <summary>
		/// Independent of RoomId; both may be set or left null together.
		/// </summary>
		public string SeatId
		{
			get { return seatid; }
			set { seatid = value;RaisePropertyChangedEvent("SeatId"); }
		}

	}

}
