/*
 * Models a two-level order list. The outer RespondGdDTOViewModel holds a List of
 * RespondGdInfoDTOViewModel entries. Each entry holds its own ObservableCollection of
 * OrderGoodDTOViewModel lines, plus an int Id and a creation date and total price kept as strings.
 * Both constructors create their collections, so neither Order property is null after
 * construction.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DtoMapDtoModel
{
	public class RespondGdDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		public RespondGdDTOViewModel() 
		{
			ViewTag = new DynamicViewModel();
			order = new List<RespondGdInfoDTOViewModel>();
		}
		#endregion
		#region DTO Resolver Binding
		/// <summary>
		/// Unlike the inner collection, this is a plain List, so adding or removing entries raises
		/// no collection notification. Only assigning a new list calls RaisePropertyChangedEvent.
		/// </summary>
		private List<RespondGdInfoDTOViewModel> order; public List<RespondGdInfoDTOViewModel> Order { get { return order; } set { order = value; RaisePropertyChangedEvent("Order"); } }
		#endregion
	}

	public class RespondGdInfoDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		public RespondGdInfoDTOViewModel() 
		{ 
			ViewTag = new DynamicViewModel();
			order = new ObservableCollection<OrderGoodDTOViewModel>();
		}
		#endregion
		#region DTO Resolver Binding
		private ObservableCollection<OrderGoodDTOViewModel> order; public ObservableCollection<OrderGoodDTOViewModel> Order { get { return order; } set { order = value; RaisePropertyChangedEvent("Order"); } }
		private int id; public int Id { get { return id; } set { id = value; RaisePropertyChangedEvent("Id"); } }
		private string createdate; public string CreateDate { get { return createdate; } set { createdate = value; RaisePropertyChangedEvent("CreateDate"); } }
		private string total_price; public string Total_Price { get { return total_price; } set { total_price = value; RaisePropertyChangedEvent("Total_Price"); } }
		#endregion
	}
}
