/*
 * Carries paging figures for a list response: the current page, current row count, total rows,
 * whether previous and next pages exist, total pages, sort data and row limit. Every property is a
 * plain stored value with a change event named after it. No property is computed from another, so
 * the figures stay consistent only if whoever fills them keeps them so.
 */
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.PredetermineModel;
using LorveZo.DataTransportObject.GoodsModel;

namespace DtoMapDtoModel
{
	/// <summary>
	/// 分页视图模型:PagingDTOViewModel...
	/// </summary>
	public class PagingDTOViewModel : NotifyObject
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
		public PagingDTOViewModel()
		{
			// Set through the property, so the ViewTag event fires once during construction.
			ViewTag = new DynamicViewModel();
		}
		///<summary>
		///当前页
		///当前页
		///</summary>
		private int page = 0;
		/// <summary>
		/// Defaults to 0. Nothing here clamps it to the range 1..PageCount.
		/// </summary>
		public int Page
		{
			get { return page; }
			set { page = value;RaisePropertyChangedEvent("Page"); }
		}

		///<summary>
		///当前条数
		///当前条数
		///</summary>
		private int current = 0;
		public int Current
		{
			get { return current; }
			set { current = value;RaisePropertyChangedEvent("Current"); }
		}

		///<summary>
		///总条数
		///总条数
		///</summary>
		private int count = 0;
		/// <summary>
		/// Setting Count to 45 with Limit 10 leaves PageCount at 0 until it is assigned; no ceiling
		/// division happens here.
		/// </summary>
		public int Count
		{
			get { return count; }
			set { count = value;RaisePropertyChangedEvent("Count"); }
		}

		///<summary>
		///是否有上一页
		///是否有上一页
		///</summary>
		private bool prevpage = false;
		/// <summary>
		/// PrevPage and NextPage are stored flags, not derived from Page and PageCount, so Page 1
		/// of 1 still shows NextPage true if a caller set it.
		/// </summary>
		public bool PrevPage
		{
			get { return prevpage; }
			set { prevpage = value;RaisePropertyChangedEvent("PrevPage"); }
		}

		///<summary>
		///是否有下一页
		///是否有下一页
		///</summary>
		private bool nextpage = false;
		public bool NextPage
		{
			get { return nextpage; }
			set { nextpage = value;RaisePropertyChangedEvent("NextPage"); }
		}

		///<summary>
		///总页数
		///总页数
		///</summary>
		private int pagecount = 0;
		/// <summary>
		/// Stays 0 by default, which is also what an empty result reports unless the filler sets
		/// something else.
		/// </summary>
		public int PageCount
		{
			get { return pagecount; }
			set { pagecount = value;RaisePropertyChangedEvent("PageCount"); }
		}

		///<summary>
		///排序数据
		///排序数据
		///</summary>
		private string order = null;
		/// <summary>
		/// A string, so its format is whatever the filler supplies; nothing here parses it.
		/// </summary>
		public string Order
		{
			get { return order; }
			set { order = value;RaisePropertyChangedEvent("Order"); }
		}

		///<summary>
		///限制条数
		///限制条数
		///</summary>
		private int limit = 0;
		/// <summary>
		/// Defaults to 0; nothing here treats 0 specially or prevents a division by it elsewhere.
		/// </summary>
		public int Limit
		{
			get { return limit; }
			set { limit = value;RaisePropertyChangedEvent("Limit"); }
		}
	}
}
