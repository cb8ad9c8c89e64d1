/*
 * Describes one queue-calling area: its numeric ID, name, number prefix, two counters, number
 * range, and three UI flags for selection, keyboard state and recall-button state. Every property
 * is stored as given and announced by name; none is computed from another.
 */
using LorveZo.DataTransportObject;


namespace DtoMapDtoModel
{

	/// <summary>
	/// 叫号分区信息视图模型:RespondQueueAreaByArrangingElementDTOViewModel...
	/// </summary>
	public class RespondQueueAreaByArrangingElementDTOViewModel : NotifyObject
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
		public RespondQueueAreaByArrangingElementDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
		}
		///<summary>
		///分区ID
		///</summary>
		private int id = 0;
		/// <summary>
		/// An int that defaults to 0, so an element that was never filled reads as area 0.
		/// </summary>
		public int ID
		{
			get { return id; }
			set { id = value;RaisePropertyChangedEvent("ID"); }
		}

		///<summary>
		///分区名称
		///</summary>
		private string name = null;
		public string Name
		{
			get { return name; }
			set { name = value;RaisePropertyChangedEvent("Name"); }
		}

		///<summary>
		///号码前缀
		///</summary>
		private string aliasprefix = null;
		/// <summary>
		/// Text kept apart from NumberRange; nothing here joins the prefix to a number.
		/// </summary>
		public string AliasPrefix
		{
			get { return aliasprefix; }
			set { aliasprefix = value;RaisePropertyChangedEvent("AliasPrefix"); }
		}

		/// <summary>
		/// Pass and UnPass are plain ints that default to 0 and are never changed by this class.
		/// </summary>
		private int pass = 0;
		public int Pass
		{
			get { return pass; }
			set { pass = value;RaisePropertyChangedEvent("Pass"); }
		}

		private int unpass = 0;
		public int UnPass
		{
			get { return unpass; }
			set { unpass = value;RaisePropertyChangedEvent("UnPass"); }
		}

		///<summary>
		///号码范围
		///</summary>
		private string numberrange = null;
		/// <summary>
		/// Stored as one string; nothing here parses its bounds.
		/// </summary>
		public string NumberRange
		{
			get { return numberrange; }
			set { numberrange = value;RaisePropertyChangedEvent("NumberRange"); }
		}

		///<summary>
		///是否已选中
		///</summary>
		private bool ischecked = false;
		/// <summary>
		/// Each element keeps its own flag, so several areas can be checked at once unless a caller
		/// prevents it.
		/// </summary>
		public bool IsChecked
		{
			get { return ischecked; }
			set { ischecked = value;RaisePropertyChangedEvent("IsChecked"); }
		}

		///<summary>
		///键盘是否打开
		///</summary>
		private bool keyboardisopen = false;
		/// <summary>
		/// Starts false and is independent of IsChecked.
		/// </summary>
		public bool KeyboardIsOpen
		{
			get { return keyboardisopen; }
			set { keyboardisopen = value;RaisePropertyChangedEvent("KeyboardIsOpen"); }
		}

		///<summary>
		///重新叫号按钮的状态
		///</summary>
		private bool recallnumberenabled = false;
		/// <summary>
		/// Starts false, so the recall button starts disabled until a caller enables it.
		/// </summary>
		public bool ReCallNumberEnabled
		{
			get { return recallnumberenabled; }
			set { recallnumberenabled = value;RaisePropertyChangedEvent("ReCallNumberEnabled"); }
		}

	}

}
