/*
 * Holds the input for a combine-tables request: the seat IDs as one string, the cashier ID and a
 * staff ID. Each is stored as given and announced by name.
 */
using LorveZo.DataTransportObject;


namespace DtoMapDtoModel
{

	/// <summary>
	/// 合并桌台视图模型:RequestCombineDeskDTOViewModel...
	/// </summary>
	public class RequestCombineDeskDTOViewModel : NotifyObject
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
		public RequestCombineDeskDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
		}
		///<summary>
		///用“，”号隔开桌台ID
		///</summary>
		private string seats = null;
		/// <summary>
		/// Kept as a single string, so the list is neither split nor checked here; a value with one
		/// ID and no separator is stored the same way.
		/// </summary>
		public string Seats
		{
			get { return seats; }
			set { seats = value;RaisePropertyChangedEvent("Seats"); }
		}

		///<summary>
		///桌台操作用户ID
		///</summary>
		private string cashierid = null;
		/// <summary>
		/// Both IDs start as null and are never filled in by this class.
		/// </summary>
		public string CashierId
		{
			get { return cashierid; }
			set { cashierid = value;RaisePropertyChangedEvent("CashierId"); }
		}

		///<summary>
		///当前上下文ID
		///</summary>
		private string stuffid = null;
		public string StuffId
		{
			get { return stuffid; }
			set { stuffid = value;RaisePropertyChangedEvent("StuffId"); }
		}

	}

}
