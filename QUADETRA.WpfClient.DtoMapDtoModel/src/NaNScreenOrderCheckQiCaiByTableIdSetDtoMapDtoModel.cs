/*
 * Holds the bindable shape of one response: a collection of goods rows, one seat record and one
 * paging record, each a NotifyObject whose setters call RaisePropertyChangedEvent with the
 * property's name. The parent constructor builds the three children up front, so Goods, Seat and
 * Page are non-null until a caller replaces them. Each of the four classes also gets a fresh
 * DynamicViewModel in ViewTag when it is constructed. Scalar fields are plain strings or a bool
 * and keep their default values until something assigns them.
 */
using System.ComponentModel.DataAnnotations;
using AutoMapper;

namespace DtoMapDtoModel
{
	public class ResponseOrderQiCaiDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		/// <summary>
		/// The children are assigned to the backing fields, not the properties, so no change call
		/// is made for Goods, Seat or Page during construction. Only ViewTag goes through its
		/// setter.
		/// </summary>
		public ResponseOrderQiCaiDTOViewModel() 
		{
			ViewTag = new DynamicViewModel(); 
			goods = new System.Collections.ObjectModel.ObservableCollection<ResponseOrderGoodDTOViewModel>();
			seat = new ResponseOrderSeatDTOViewModel();
			page = new ResponseOrderPageDTOViewModel();
		}
		#endregion
		#region DTO Resolver Binding
		/// <summary>
		/// Goods is an ObservableCollection, so adding or removing rows raises CollectionChanged on
		/// the collection itself. Replacing the whole collection through this setter is what calls
		/// RaisePropertyChangedEvent for Goods.
		/// </summary>
		private System.Collections.ObjectModel.ObservableCollection<ResponseOrderGoodDTOViewModel> goods; public System.Collections.ObjectModel.ObservableCollection<ResponseOrderGoodDTOViewModel> Goods { get { return goods; } set { goods = value; RaisePropertyChangedEvent("Goods"); } }
		private ResponseOrderSeatDTOViewModel seat; public ResponseOrderSeatDTOViewModel Seat { get { return seat; } set { seat = value; RaisePropertyChangedEvent("Seat"); } }
		private ResponseOrderPageDTOViewModel page; public ResponseOrderPageDTOViewModel Page { get { return page; } set { page = value; RaisePropertyChangedEvent("Page"); } }
		#endregion
	}

	public class ResponseOrderGoodDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		public ResponseOrderGoodDTOViewModel() { ViewTag = new DynamicViewModel(); }
		#endregion
		#region DTO Resolver Binding
		private string id; public string Id { get { return id; } set { id = value; RaisePropertyChangedEvent("Id"); } }
		private string name; public string Name { get { return name; } set { name = value; RaisePropertyChangedEvent("Name"); } }
		/// <summary>
		/// IsSelected is a plain bool that starts as false. The setter calls
		/// RaisePropertyChangedEvent on every assignment, even when the value has not changed.
		/// </summary>
		private bool isselected; public bool IsSelected { get { return isselected; } set { isselected = value; RaisePropertyChangedEvent("IsSelected"); } }
		#endregion
	}
	public class ResponseOrderSeatDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		public ResponseOrderSeatDTOViewModel() { ViewTag = new DynamicViewModel(); }
		#endregion
		#region DTO Resolver Binding
		private string no; public string No { get { return no; } set { no = value; RaisePropertyChangedEvent("No"); } }
		private string roomname; public string RoomName { get { return roomname; } set { roomname = value; RaisePropertyChangedEvent("RoomName"); } }
		#endregion
	}
	public class ResponseOrderPageDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		public ResponseOrderPageDTOViewModel() { ViewTag = new DynamicViewModel(); }
		#endregion
		#region DTO Resolver Binding
		/// <summary>
		/// Every paging value here is held as a string, including PrevPage and NextPage, so any
		/// arithmetic or comparison on them needs parsing first.
		/// </summary>
		private string page; public string Page { get { return page; } set { page = value; RaisePropertyChangedEvent("Page"); } }
		private string current; public string Current { get { return current; } set { current = value; RaisePropertyChangedEvent("Current"); } }
		private string count; public string Count { get { return count; } set { count = value; RaisePropertyChangedEvent("Count"); } }
		private string prevpage; public string PrevPage { get { return prevpage; } set { prevpage = value; RaisePropertyChangedEvent("PrevPage"); } }
		private string nextpage; public string NextPage { get { return nextpage; } set { nextpage = value; RaisePropertyChangedEvent("NextPage"); } }
		private string pagecount; public string PageCount { get { return pagecount; } set { pagecount = value; RaisePropertyChangedEvent("PageCount"); } }
		private string limit; public string Limit { get { return limit; } set { limit = value; RaisePropertyChangedEvent("Limit"); } }
		private string paramtype; public string ParamType { get { return paramtype; } set { paramtype = value; RaisePropertyChangedEvent("ParamType"); } }
		#endregion
	}
}
