/*
 * Carries a paging request with just a page number and a limit, both int and both 0 until set.
 */
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.PredetermineModel;
using LorveZo.DataTransportObject.GoodsModel;

namespace DtoMapDtoModel
{
	/// <summary>
	/// 分页视图模型:RequestPagingDTOViewModel...
	/// </summary>
	public class RequestPagingDTOViewModel :NotifyObject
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
		public RequestPagingDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
		}
		///<summary>
		///当前页(DTO)
		///当前页(DTO)
		///</summary>
		private int page = 0;
		/// <summary>
		/// Each setter announces its own property name; nothing checks that Page or Limit is above
		/// zero, so the 0 defaults go out unchanged if never set.
		/// </summary>
		public int Page
		{
			get { return page; }
			set { page = value;RaisePropertyChangedEvent("Page"); }
		}

		///<summary>
		///总条数(DTO)
		///总条数(DTO)
		///</summary>
		private int limit = 0;
		public int Limit
		{
			get { return limit; }
			set { limit = value;RaisePropertyChangedEvent("Limit"); }
		}
	}
}
