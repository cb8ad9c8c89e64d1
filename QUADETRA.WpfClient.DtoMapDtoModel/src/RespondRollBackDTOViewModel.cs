/*
 * Describes a paged list of orders and the request that asks for one page of it.
 * RespondRollBackDTOViewModel holds Orders, which holds a Paging record and a List of
 * RollBackArrayDTOViewModel entries. Each entry pairs one COrder summary with a List of goods
 * lines that carry a name, price and total. The container constructors fill their child objects
 * and lists through the backing fields, so the chain from Orders down to each entry's GoodsList is
 * non-null on a newly built object. RequestRollBackDTOViewModel stands apart and carries SeatId,
 * Page and Limit as strings.
 */
using System.Collections.Generic;

namespace DtoMapDtoModel
{
	/// <summary>
	/// Paging state for the order list. The constructor sets only ViewTag, so every string field
	/// and Options start as null, and PrevPage and NextPage start as false.
	/// </summary>
	public class RollBackPagingDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		public RollBackPagingDTOViewModel() { ViewTag = new DynamicViewModel(); }
		#endregion
		#region DTO Resolver Binding
		private string page; public string Page { get { return page; } set { page = value; RaisePropertyChangedEvent("Page"); } }
		private string current; public string Current { get { return current; } set { current = value; RaisePropertyChangedEvent("Current"); } }
		private string count; public string Count { get { return count; } set { count = value; RaisePropertyChangedEvent("Count"); } }
		/// <summary>
		/// PrevPage and NextPage are bool here, while ResponseOrderPageDTOViewModel keeps the
		/// same-named fields as strings. Values therefore cannot be copied between the two shapes
		/// without conversion.
		/// </summary>
		private bool prevpage; public bool PrevPage { get { return prevpage; } set { prevpage = value; RaisePropertyChangedEvent("PrevPage"); } }
		private bool nextpage; public bool NextPage { get { return nextpage; } set { nextpage = value; RaisePropertyChangedEvent("NextPage"); } }
		private string pagecount; public string PageCount { get { return pagecount; } set { pagecount = value; RaisePropertyChangedEvent("PageCount"); } }
		private string order; public string Order { get { return order; } set { order = value; RaisePropertyChangedEvent("Order"); } }
		private string limit; public string Limit { get { return limit; } set { limit = value; RaisePropertyChangedEvent("Limit"); } }
		/// <summary>
		/// Options is a List of object that the constructor never creates, so readers must handle
		/// null until a caller assigns it.
		/// </summary>
		private List<object> options; public List<object> Options { get { return options; } set { options = value; RaisePropertyChangedEvent("Options"); } }
		private string paramtype; public string ParamType { get { return paramtype; } set { paramtype = value; RaisePropertyChangedEvent("ParamType"); } }
		#endregion
	}

	/// <summary>
	/// Summary of one order in the list. FinalPrice and CheckTime are strings, and IsSelected
	/// defaults to false, so a new entry starts unselected.
	/// </summary>
	public class RollBackCOrderDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		public RollBackCOrderDTOViewModel() { ViewTag = new DynamicViewModel(); }
		#endregion
		#region DTO Resolver Binding
		private string id; public string Id { get { return id; } set { id = value; RaisePropertyChangedEvent("Id"); } }
		private string sn; public string Sn { get { return sn; } set { sn = value; RaisePropertyChangedEvent("Sn"); } }
		private string checktime; public string CheckTime { get { return checktime; } set { checktime = value; RaisePropertyChangedEvent("CheckTime"); } }
		private string finalprice; public string FinalPrice { get { return finalprice; } set { finalprice = value; RaisePropertyChangedEvent("FinalPrice"); } }
		private bool isselected; public bool IsSelected { get { return isselected; } set { isselected = value; RaisePropertyChangedEvent("IsSelected"); } }
		#endregion
	}

	public class RollBackGoodsArrayDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		public RollBackGoodsArrayDTOViewModel() { ViewTag = new DynamicViewModel(); }
		#endregion
		#region DTO Resolver Binding
		private string name; public string Name { get { return name; } set { name = value; RaisePropertyChangedEvent("Name"); } }
		private string price; public string Price { get { return price; } set { price = value; RaisePropertyChangedEvent("Price"); } }
		private string total; public string Total { get { return total; } set { total = value; RaisePropertyChangedEvent("Total"); } }
		#endregion
	}

	public class RollBackArrayDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		#endregion
		#region DTO Resolver Binding
		/// <summary>
		/// The constructor below creates COrder and GoodsList, so a new entry already has a blank
		/// order summary and an empty goods list rather than nulls.
		/// </summary>
		private RollBackCOrderDTOViewModel corder; public RollBackCOrderDTOViewModel COrder { get { return corder; } set { corder = value; RaisePropertyChangedEvent("COrder"); } }
		/// <summary>
		/// GoodsList is a plain List, so adding goods lines after binding raises no collection
		/// notification. Assigning a new list through GoodsList is what calls
		/// RaisePropertyChangedEvent.
		/// </summary>
		private List<RollBackGoodsArrayDTOViewModel> goodslist; public List<RollBackGoodsArrayDTOViewModel> GoodsList { get { return goodslist; } set { goodslist = value; RaisePropertyChangedEvent("GoodsList"); } }
		#endregion
		public RollBackArrayDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
			corder = new RollBackCOrderDTOViewModel();
			goodslist = new List<RollBackGoodsArrayDTOViewModel>();
		}
	}

	public class RollBackOrdersDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		#endregion
		#region DTO Resolver Binding
		private RollBackPagingDTOViewModel paging; public RollBackPagingDTOViewModel Paging { get { return paging; } set { paging = value; RaisePropertyChangedEvent("Paging"); } }
		/// <summary>
		/// The property is named List and is itself a List of entries. As with GoodsList, changes
		/// made in place raise no notification.
		/// </summary>
		private List<RollBackArrayDTOViewModel> list; public List<RollBackArrayDTOViewModel> List { get { return list; } set { list = value; RaisePropertyChangedEvent("List"); } }
		#endregion
		public RollBackOrdersDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
			paging = new RollBackPagingDTOViewModel();
			list = new List<RollBackArrayDTOViewModel>();
		}

	}
	public class RespondRollBackDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		#endregion
		#region DTO Resolver Binding
		private RollBackOrdersDTOViewModel orders; public RollBackOrdersDTOViewModel Orders { get { return orders; } set { orders = value; RaisePropertyChangedEvent("Orders"); } }
		#endregion
		public RespondRollBackDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
			orders = new RollBackOrdersDTOViewModel();
		}
	}

	/// <summary>
	/// This is a request shape rather than a response. SeatId, Page and Limit are all strings, and
	/// the constructor leaves them null, so they stay null until assigned.
	/// </summary>
	public class RequestRollBackDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		public RequestRollBackDTOViewModel() { ViewTag = new DynamicViewModel(); }
		#endregion
		#region DTO Resolver Binding
		private string seatid; public string SeatId { get { return seatid; } set { seatid = value; RaisePropertyChangedEvent("SeatId"); } }
		private string page; public string Page { get { return page; } set { page = value; RaisePropertyChangedEvent("Page"); } }
		private string limit; public string Limit { get { return limit; } set { limit = value; RaisePropertyChangedEvent("Limit"); } }
		#endregion
	}
}
