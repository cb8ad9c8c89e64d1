/*
 * Holds one payment's type and value as strings, with each setter writing its field and then
 * raising the inherited change event with the property name; the constructor gives ViewTag a new
 * DynamicViewModel.
 */
namespace DtoMapDtoModel
{
    public class HallPayInfoDTOViewModel : NotifyObject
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

        public HallPayInfoDTOViewModel()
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
        /// PayValue is a string, so amounts pass through this class unparsed and unformatted.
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
