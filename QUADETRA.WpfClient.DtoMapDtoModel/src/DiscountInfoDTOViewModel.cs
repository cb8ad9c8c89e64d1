/*
 * Pairs a discount type with a discount value, both strings stored as given, with each setter
 * raising the inherited change event after writing its field; the constructor sets ViewTag to a
 * new DynamicViewModel.
 */
namespace DtoMapDtoModel
{
    public class DiscountInfoDTOViewModel : NotifyObject
    {
        #region

        private object viewtag;

        public object ViewTag
        {
            get { return viewtag; }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        #endregion

        public DiscountInfoDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }

        private string discounttype;

        private string discountvalue;

        /// <summary>
        /// The property and its event string are both spelled DisCountType, so a listener must
        /// match that casing.
        /// </summary>
        public string DisCountType
        {
            get { return discounttype; }
            set { 
                discounttype = value; 
                RaisePropertyChangedEvent("DisCountType");
            }
        }

        public string DiscountValue
        {
            get { return discountvalue; }
            set
            {
                discountvalue = value;
                RaisePropertyChangedEvent("DiscountValue");
            }
        }
    }
}
