/*
 * Carries the result of a registration: a message string and an email string, both null until set.
 */
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.PredetermineModel;
using LorveZo.DataTransportObject.GoodsModel;

namespace DtoMapDtoModel
{
	/// <summary>
	/// 注册视图模型:RespondRegisterDTOViewModel...
	/// </summary>
	public class RespondRegisterDTOViewModel : NotifyObject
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
		public RespondRegisterDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
		}
		///<summary>
		///结果消息
		///</summary>
		private string resultmsg = null;
		/// <summary>
		/// Stored as given, so an empty or null message is not treated as success or failure here.
		/// </summary>
		public string ResultMsg
		{
			get { return resultmsg; }
			set { resultmsg = value;RaisePropertyChangedEvent("ResultMsg"); }
		}

		///<summary>
		///邮箱地址
		///</summary>
		private string email = null;
		/// <summary>
		/// Nothing here checks the address format.
		/// </summary>
		public string Email
		{
			get { return email; }
			set { email = value;RaisePropertyChangedEvent("Email"); }
		}
	}
}
