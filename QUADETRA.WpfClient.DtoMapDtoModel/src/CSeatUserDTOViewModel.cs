/*
 * Holds the user name for a seat operation, alongside the ViewTag that each of these view models
 * carries; both setters store the value, then raise an event named after the property.
 */
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.PredetermineModel;


namespace DtoMapDtoModel
{

	/// <summary>
	/// 操作用户视图模型:CSeatUserDTOViewModel...
	/// </summary>
	public class CSeatUserDTOViewModel : NotifyObject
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
		public CSeatUserDTOViewModel()
		{
			// Assigned through the property, so the ViewTag event fires during construction,
			// before any caller can subscribe.
			ViewTag = new DynamicViewModel();
		}
		///<summary>
		///用户名
		///</summary>
		private string username = null;
		public string UserName
		{
			get { return username; }
			set { username = value;RaisePropertyChangedEvent("UserName"); }
		}

	}

}
