/*
 * Wraps a single DiscountDTOViewModel, exposed as DisCount. The constructor creates it through its
 * backing field, so it is non-null from the start, and sets a fresh DynamicViewModel in ViewTag.
 */
namespace DtoMapDtoModel
{
	public class RespondCheckOutInitWithMemberAdnSoOnDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		#endregion
		#region DTO Resolver Binding
		private DiscountDTOViewModel discount; public DiscountDTOViewModel DisCount { get { return discount; } set { discount = value; RaisePropertyChangedEvent("DisCount"); } }
		#endregion
		public RespondCheckOutInitWithMemberAdnSoOnDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
			discount = new DiscountDTOViewModel();
		}
	}
}
