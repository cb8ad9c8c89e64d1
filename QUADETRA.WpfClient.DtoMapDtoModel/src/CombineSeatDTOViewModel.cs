/*
 * Describes one seat that can be picked when combining tables. The server-facing values (Id, No,
 * Active, Maximum, CurrentNumber) sit beside the IsDeskChecked selection flag. Each setter stores
 * the new value and calls RaisePropertyChangedEvent with the property name as a string literal,
 * even when the value is unchanged.
 */
using LorveZo.DataTransportObject;


namespace DtoMapDtoModel
{

	/// <summary>
	/// 座位信息视图模型:CombineSeatDTOViewModel...
	/// </summary>
	public class CombineSeatDTOViewModel : NotifyObject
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
		public CombineSeatDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
		}
		///<summary>
		///座位ID
		///</summary>
		private string id = null;
		/// <summary>
		/// The name literal "Id" must track this property's name; renaming the property alone
		/// leaves the event raised under the old name.
		/// </summary>
		public string Id
		{
			get { return id; }
			set { id = value;RaisePropertyChangedEvent("Id"); }
		}

		///<summary>
		///座位编号
		///</summary>
		private string no = null;
		public string No
		{
			get { return no; }
			set { no = value;RaisePropertyChangedEvent("No"); }
		}

		///<summary>
		///是否使用：1->使用，0->不使用
		///</summary>
		private string active = null;
		/// <summary>
		/// Kept as text, so a code compares as the string "1", not the number 1; nothing here
		/// parses or checks it.
		/// </summary>
		public string Active
		{
			get { return active; }
			set { active = value;RaisePropertyChangedEvent("Active"); }
		}

		///<summary>
		///多少人使用(how can seat): 2-->坐两个人等信息
		///</summary>
		private string maximum = null;
		/// <summary>
		/// Also text, so a capacity such as 2 arrives as "2" and any numeric comparison needs
		/// parsing by the caller.
		/// </summary>
		public string Maximum
		{
			get { return maximum; }
			set { maximum = value;RaisePropertyChangedEvent("Maximum"); }
		}

		///<summary>
		///当前用餐人数
		///</summary>
		private object currentnumber = null;
		/// <summary>
		/// Typed as object, so it can hold a number, a string or null; nothing here converts it or
		/// compares it with Maximum.
		/// </summary>
		public object CurrentNumber
		{
			get { return currentnumber; }
			set { currentnumber = value;RaisePropertyChangedEvent("CurrentNumber"); }
		}

		///<summary>
		///是否已选中
		///</summary>
		private bool isdeskchecked = false;
		/// <summary>
		/// Starts false, so a new seat is unselected until something sets this.
		/// </summary>
		public bool IsDeskChecked
		{
			get { return isdeskchecked; }
			set { isdeskchecked = value;RaisePropertyChangedEvent("IsDeskChecked"); }
		}

	}

}
