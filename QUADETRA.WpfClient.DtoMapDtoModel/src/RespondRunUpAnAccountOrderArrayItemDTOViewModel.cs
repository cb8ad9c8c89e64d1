/*
 * Holds one row of the list kept in RespondRunUpAnAccountOrderDTOViewModel.Arrays. The row has
 * ids, time, name, mobile, price, staff, status and back price as strings, plus a nested status
 * entry. The constructor creates a fresh RespondRunUpAnAccountOrderStatusArrayDTOViewModel for
 * StatusDesc, so a row never starts with a null status object. Each setter stores the value and
 * calls RaisePropertyChangedEvent with the property's name.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// UI 显示视图
    /// </summary>
    public class RespondRunUpAnAccountOrderArrayItemDTOViewModel : NotifyObject
    {
        private object viewtag;
        /// <summary>
        /// OrderID and OrderSN are separate strings; neither is derived from the other.
        /// </summary>
        private string orderid;
        private string ordersn;
        private string time;
        private string name;
        private string mobile;
        /// <summary>
        /// Price and BackPrice are text; the class does not compare or subtract them.
        /// </summary>
        private string price;
        private string staff;
        /// <summary>
        /// A status object with its own ElementValue and Name, separate from the Status string
        /// below; the two are not kept in step here.
        /// </summary>
        private RespondRunUpAnAccountOrderStatusArrayDTOViewModel statusdesc;
        private string status;
        private string backprice;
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

        public RespondRunUpAnAccountOrderArrayItemDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            // Each row gets its own instance rather than a shared entry from the parent's
            // StatusList. Assigning an entry from that list instead makes the row and the list
            // share one object.
            statusdesc = new RespondRunUpAnAccountOrderStatusArrayDTOViewModel();
        }

        public string OrderID
        {
            get
            {
                return orderid;
            }
            set
            {
                orderid = value;
                RaisePropertyChangedEvent("OrderID");
            }
        }

        public string OrderSN
        {
            get
            {
                return ordersn;
            }
            set
            {
                ordersn = value;
                RaisePropertyChangedEvent("OrderSN");
            }
        }

        public string Time
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
                RaisePropertyChangedEvent("Time");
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

        public string Mobile
        {
            get
            {
                return mobile;
            }
            set
            {
                mobile = value;
                RaisePropertyChangedEvent("Mobile");
            }
        }

        public string Price
        {
            get
            {
                return price;
            }
            set
            {
                price = value;
                RaisePropertyChangedEvent("Price");
            }
        }

        public string Staff
        {
            get
            {
                return staff;
            }
            set
            {
                staff = value;
                RaisePropertyChangedEvent("Staff");
            }
        }

        public RespondRunUpAnAccountOrderStatusArrayDTOViewModel StatusDesc
        {
            get
            {
                return statusdesc;
            }
            set
            {
                statusdesc = value;
                // Editing ElementValue or Name on the nested object raises events on that object
                // only; this event fires only when the whole object is replaced.
                RaisePropertyChangedEvent("StatusDesc");
            }
        }

        public string Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
                RaisePropertyChangedEvent("Status");
            }
        }

        public string BackPrice
        {
            get
            {
                return backprice;
            }
            set
            {
                backprice = value;
                RaisePropertyChangedEvent("BackPrice");
            }
        }
    }
}
