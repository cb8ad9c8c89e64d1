/*
 * Holds an ObservableCollection of RemarkDTOViewModel options, exposed as RemarkS, which the
 * constructor creates empty. Each option carries a name, a group name and an IsSelected flag that
 * starts as false.
 */
using System.Collections.ObjectModel;

namespace DtoMapDtoModel
{
	public class RemarkDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		public RemarkDTOViewModel() { ViewTag = new DynamicViewModel(); }
		#endregion
		#region DTO Resolver Binding
		private string name; public string Name { get { return name; } set { name = value; RaisePropertyChangedEvent("Name"); } }
		/// <summary>
		/// Nothing in this class ties IsSelected to GroupName, so selecting one option leaves the
		/// other options in the same group unchanged.
		/// </summary>
		private bool isselected; public bool IsSelected { get { return isselected; } set { isselected = value; RaisePropertyChangedEvent("IsSelected"); } }
		private string groupname; public string GroupName { get { return groupname; } set { groupname = value; RaisePropertyChangedEvent("GroupName"); } }
		#endregion
	}
	public class RespondScreenOrderOnGoodsReMarkClickDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		#endregion
		#region DTO Resolver Binding
		/// <summary>
		/// The property is spelled RemarkS, and the name string passed to RaisePropertyChangedEvent
		/// matches that spelling.
		/// </summary>
		private ObservableCollection<RemarkDTOViewModel> remarks; public ObservableCollection<RemarkDTOViewModel> RemarkS { get { return remarks; } set { remarks = value; RaisePropertyChangedEvent("RemarkS"); } }
		#endregion
		public RespondScreenOrderOnGoodsReMarkClickDTOViewModel() 
		{
			ViewTag = new DynamicViewModel();
			remarks = new ObservableCollection<RemarkDTOViewModel>();
		}
	}
}
