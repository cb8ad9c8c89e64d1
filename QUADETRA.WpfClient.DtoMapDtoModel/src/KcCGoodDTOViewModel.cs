/*
 * Holds one goods line with name, unit, number, price and total price as strings. Each setter
 * stores the value and then raises the inherited change event with the property's name, and the
 * constructor gives ViewTag a new DynamicViewModel.
 */
namespace DtoMapDtoModel
{
    public class KcCGoodDTOViewModel : NotifyObject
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

        public KcCGoodDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }

        private string name;

        private string unit;

        private string number;

        private string price;

        /// <summary>
        /// total_price is stored on its own and is not derived from Number and Price, so setting
        /// either of those leaves it unchanged.
        /// </summary>
        private string total_price;

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                RaisePropertyChangedEvent("Name"); 
            }
        }

        public string Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                RaisePropertyChangedEvent("Unit"); 
            }
        }

        public string Number
        {
            get { return number; }
            set
            {
                number = value;
                RaisePropertyChangedEvent("Number"); 
            }
        }

        public string Price
        {
            get { return price; }
            set
            {
                price = value;
                RaisePropertyChangedEvent("Price"); 
            }
        }

        /// <summary>
        /// The underscore in Total_Price is repeated in the event string, so both must change
        /// together.
        /// </summary>
        public string Total_Price
        {
            get { return total_price; }
            set
            {
                total_price = value; 
                RaisePropertyChangedEvent("Total_Price");
            }
        }
    }
}
