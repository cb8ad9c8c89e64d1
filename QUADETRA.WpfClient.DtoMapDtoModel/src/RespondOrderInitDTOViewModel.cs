/*
 * Holds an ObservableCollection of RespondOrderDTOViewModel goods, which the constructor creates
 * empty so it is not null at the start. Sn_Type is a string that stays null until assigned, and
 * ViewTag gets a fresh DynamicViewModel.
 */
using System.Collections.ObjectModel;

namespace DtoMapDtoModel
{
	public class RespondOrderInitDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		public RespondOrderInitDTOViewModel() 
		{ 
			ViewTag = new DynamicViewModel();
			goods = new ObservableCollection<RespondOrderDTOViewModel>();
		}
		#endregion
		#region DTO Resolver Binding
		private ObservableCollection<RespondOrderDTOViewModel> goods; public ObservableCollection<RespondOrderDTOViewModel> Goods { get { return goods; } set { goods = value; RaisePropertyChangedEvent("Goods"); } }
		private string sn_type; public string Sn_Type { get { return sn_type; } set { sn_type = value; RaisePropertyChangedEvent("Sn_Type"); } }
		#endregion
	}
}
