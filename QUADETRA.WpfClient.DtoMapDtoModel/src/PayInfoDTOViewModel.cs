/*
 * Holds a payment type and value as strings, with each setter writing its field and then raising
 * the inherited change event with the property name; the constructor sets ViewTag to a new
 * DynamicViewModel.
 */
namespace DtoMapDtoModel
{
    public class PayInfoDTOViewModel : NotifyObject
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

        public PayInfoDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }

        private string paytype;

        private string payvalue;

        public string PayType
        {
            get { return paytype; }
            set
            {
                paytype = value;
                RaisePropertyChangedEvent("PayType");
            }
        }

        /// <summary>
        /// PayValue is kept as a string, so amounts arrive here unparsed.
        /// </summary>
        public string PayValue
        {
            get { return payvalue; }
            set
            {
                payvalue = value;
                RaisePropertyChangedEvent("PayValue");
            }
        }
    }
}
