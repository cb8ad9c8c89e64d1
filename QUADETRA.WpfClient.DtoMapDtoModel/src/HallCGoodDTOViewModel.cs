/*
 * Holds the display fields of one good: identity, name, unit, category, a retail total kept as
 * text and a numeric subtotal. Each setter stores the new value and then calls
 * RaisePropertyChangedEvent with the property's name. It does not compare the new value with the
 * old one, so assigning the same value again still raises the event.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// UI 显示视图
    /// </summary>
    public class HallCGoodDTOViewModel : NotifyObject
    {
        /// <summary>
        /// Typed as object so any tag can be attached; the constructor fills it with a new
        /// DynamicViewModel.
        /// </summary>
        private object viewtag;
        private string id;
        private string name;
        private string unit;
        private string retailtotal;
        private string categoryid;
        /// <summary>
        /// The only numeric field here; RetailTotal stays a string, and this class does no
        /// conversion between the two.
        /// </summary>
        private double subtotal;
        public object ViewTag
        {
            get
            {
                return viewtag;
            }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        public HallCGoodDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }

        public string ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
                // The event name is a string literal the compiler does not check, so renaming ID
                // without editing "ID" leaves the two out of step.
                RaisePropertyChangedEvent("ID");
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                RaisePropertyChangedEvent("Name");
            }
        }

        public string Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
                RaisePropertyChangedEvent("Unit");
            }
        }

        public string RetailTotal
        {
            get
            {
                return retailtotal;
            }
            set
            {
                retailtotal = value;
                RaisePropertyChangedEvent("RetailTotal");
            }
        }

        public string CategoryID
        {
            get
            {
                return categoryid;
            }
            set
            {
                categoryid = value;
                RaisePropertyChangedEvent("CategoryID");
            }
        }

        public double SubTotal
        {
            get
            {
                return subtotal;
            }
            set
            {
                subtotal = value;
                RaisePropertyChangedEvent("SubTotal");
            }
        }
    }
}
