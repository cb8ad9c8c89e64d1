/*
 * Models one page of reservation results. The top-level
 * RespondScreenMainOnReservationOrderListClickDTOViewModel holds a List of PreArrayDTOViewModel
 * entries and a PagingDTOViewModel. Each entry pairs one PreCReservationDTOViewModel with one
 * PreCSeatDTOViewModel. The container constructors create their children through the backing
 * fields, so a new top-level object has an empty list and a paging record, and a new entry has
 * both a reservation and a seat record. The leaf records hold only strings, which are null until
 * assigned.
 */
using System.Collections.Generic;

namespace DtoMapDtoModel
{
	public class PreArrayDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		#endregion
		#region DTO Resolver Binding
		/// <summary>
		/// The reservation and the seat are separate objects, so replacing CSeat does not touch
		/// CReservation. Each setter calls RaisePropertyChangedEvent only for its own property.
		/// </summary>
		private PreCReservationDTOViewModel creservation; public PreCReservationDTOViewModel CReservation { get { return creservation; } set { creservation = value; RaisePropertyChangedEvent("CReservation"); } }
		private PreCSeatDTOViewModel cseat; public PreCSeatDTOViewModel CSeat { get { return cseat; } set { cseat = value; RaisePropertyChangedEvent("CSeat"); } }
		#endregion
		public PreArrayDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
			creservation = new PreCReservationDTOViewModel();
			cseat = new PreCSeatDTOViewModel();
		}
	}

	public class PreCReservationDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		public PreCReservationDTOViewModel() { ViewTag = new DynamicViewModel(); }
		#endregion
		#region DTO Resolver Binding
		private string id; public string Id { get { return id; } set { id = value; RaisePropertyChangedEvent("Id"); } }
		private string ontime; public string Ontime { get { return ontime; } set { ontime = value; RaisePropertyChangedEvent("Ontime"); } }
		private string name; public string Name { get { return name; } set { name = value; RaisePropertyChangedEvent("Name"); } }
		private string mobile; public string Mobile { get { return mobile; } set { mobile = value; RaisePropertyChangedEvent("Mobile"); } }
		private string use; public string Use { get { return use; } set { use = value; RaisePropertyChangedEvent("Use"); } }
		private string number; public string Number { get { return number; } set { number = value; RaisePropertyChangedEvent("Number"); } }
		/// <summary>
		/// Earnest and Number are stored as strings, as are the time and contact fields, so any
		/// numeric use needs parsing.
		/// </summary>
		private string earnest; public string Earnest { get { return earnest; } set { earnest = value; RaisePropertyChangedEvent("Earnest"); } }
		#endregion
	}
	public class PreCSeatDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		public PreCSeatDTOViewModel() { ViewTag = new DynamicViewModel(); }
		#endregion
		#region DTO Resolver Binding
		private string no; public string No { get { return no; } set { no = value; RaisePropertyChangedEvent("No"); } }
		#endregion
	}
	public class RespondScreenMainOnReservationOrderListClickDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		#endregion
		#region DTO Resolver Binding
		/// <summary>
		/// PreArrays is a plain List, so entries added after binding raise no collection
		/// notification. Only assigning a new list through PreArrays does.
		/// </summary>
		private List<PreArrayDTOViewModel> prearrays; public List<PreArrayDTOViewModel> PreArrays { get { return prearrays; } set { prearrays = value; RaisePropertyChangedEvent("PreArrays"); } }
		/// <summary>
		/// This is typed as PagingDTOViewModel, a different class from paging records such as
		/// RollBackPagingDTOViewModel.
		/// </summary>
		private PagingDTOViewModel paging; public PagingDTOViewModel Paging { get { return paging; } set { paging = value; RaisePropertyChangedEvent("Paging"); } }
		#endregion
		public RespondScreenMainOnReservationOrderListClickDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
			prearrays = new List<PreArrayDTOViewModel>();
			paging = new PagingDTOViewModel();
		}
	}
}
