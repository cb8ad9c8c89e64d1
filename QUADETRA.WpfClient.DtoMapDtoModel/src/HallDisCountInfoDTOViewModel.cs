/*
 * Holds a discount type and value as strings for binding, with each setter storing its field and
 * then raising the inherited change event with the property name; the constructor sets ViewTag to
 * a new DynamicViewModel.
 */
namespace DtoMapDtoModel
{
    public class HallDisCountInfoDTOViewModel : NotifyObject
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

        public HallDisCountInfoDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }

        private string discounttype;

        private string discountvalue;

        public string DisCountType
        {
            get { return discounttype; }
            set
            {
                discounttype = value;
                RaisePropertyChangedEvent("DisCountType");
            }
        }

        /// <summary>
        /// DisCountValue differs in casing from DiscountValue on DiscountInfoDTOViewModel, so names
        /// copied between the two types must be adjusted.
        /// </summary>
        public string DisCountValue
        {
            get { return discountvalue; }
            set
            {
                discountvalue = value;
                RaisePropertyChangedEvent("DisCountValue");
            }
        }
    }
}
