/*
 * Covers take-away orders. RespondTakeAwayInfoDTOViewModel carries only an OrderId.
 * RespondTakeAwayGetOrderInfoDTOViewModel combines a List of TakeAwayCategoryDTOViewModel entries
 * with one TakeAwayInfoDTOViewModel that holds contact, address, time, remark and price details.
 * The combined response's constructor creates both children through its backing fields, so
 * Category is an empty list and TakeAwayInfo is a blank record rather than null. OrderId appears
 * both on the small response and inside TakeAwayInfo; these are separate fields and are not kept
 * in step.
 */
using System.Collections.Generic;

namespace DtoMapDtoModel
{
	public class RespondTakeAwayInfoDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		public RespondTakeAwayInfoDTOViewModel() { ViewTag = new DynamicViewModel(); }
		#endregion
		#region DTO Resolver Binding
		private string orderid; public string OrderId { get { return orderid; } set { orderid = value; RaisePropertyChangedEvent("OrderId"); } }
		#endregion
	}

	public class RespondTakeAwayGetOrderInfoDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		#endregion
		#region DTO Resolver Binding
		/// <summary>
		/// Category is a plain List, so categories added in place raise no collection notification.
		/// Only assigning a new list calls RaisePropertyChangedEvent for Category.
		/// </summary>
		private List<TakeAwayCategoryDTOViewModel> category; public List<TakeAwayCategoryDTOViewModel> Category { get { return category; } set { category = value; RaisePropertyChangedEvent("Category"); } }
		private TakeAwayInfoDTOViewModel takeawayinfo; public TakeAwayInfoDTOViewModel TakeAwayInfo { get { return takeawayinfo; } set { takeawayinfo = value; RaisePropertyChangedEvent("TakeAwayInfo"); } }
		#endregion
		public RespondTakeAwayGetOrderInfoDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
			category = new List<TakeAwayCategoryDTOViewModel>();
			takeawayinfo = new TakeAwayInfoDTOViewModel();
		}
	}

	public class TakeAwayCategoryDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		public TakeAwayCategoryDTOViewModel() { ViewTag = new DynamicViewModel(); }
		#endregion
		#region DTO Resolver Binding
		/// <summary>
		/// Id is an int here and defaults to 0, while most ids elsewhere in these view models are
		/// strings.
		/// </summary>
		private int id; public int Id { get { return id; } set { id = value; RaisePropertyChangedEvent("Id"); } }
		private string name; public string Name { get { return name; } set { name = value; RaisePropertyChangedEvent("Name"); } }
		#endregion
	}

	public class TakeAwayInfoDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		public TakeAwayInfoDTOViewModel() { ViewTag = new DynamicViewModel(); }
		#endregion
		#region DTO Resolver Binding
		private string orderid; public string OrderId { get { return orderid; } set { orderid = value; RaisePropertyChangedEvent("OrderId"); } }
		private string contactname; public string ContactName { get { return contactname; } set { contactname = value; RaisePropertyChangedEvent("ContactName"); } }
		private string contactphone; public string ContactPhone { get { return contactphone; } set { contactphone = value; RaisePropertyChangedEvent("ContactPhone"); } }
		private string address; public string Address { get { return address; } set { address = value; RaisePropertyChangedEvent("Address"); } }
		private string ontime; public string Ontime { get { return ontime; } set { ontime = value; RaisePropertyChangedEvent("Ontime"); } }
		private string mark; public string Mark { get { return mark; } set { mark = value; RaisePropertyChangedEvent("Mark"); } }
		/// <summary>
		/// The two prices are decimal, unlike the string prices used elsewhere in these view
		/// models, and they start at 0 until assigned. The class does not add them together.
		/// </summary>
		private decimal takeawayprice; public decimal TakeawayPrice { get { return takeawayprice; } set { takeawayprice = value; RaisePropertyChangedEvent("TakeawayPrice"); } }
		private decimal deliverprice; public decimal DeliverPrice { get { return deliverprice; } set { deliverprice = value; RaisePropertyChangedEvent("DeliverPrice"); } }
		#endregion
	}
}
