/*
 * Holds the COrderDebt part of an order's details: name, status code and description, price,
 * mobile, payment type, and created and updated times, all as strings. Each setter stores the
 * value and calls RaisePropertyChangedEvent with the property name; none parse or validate.
 * RespondRunUpAnAccountOrderInfoDTOViewModel creates one as its COrderDebt.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// UI 显示视图
    /// </summary>
    public class RespondRunUpAnAccountOrderInfoCOrderDebtDTOViewModel : NotifyObject
    {
        private object viewtag;
        private string name;
        /// <summary>
        /// Status and StatusDesc are both plain strings here, unlike the list row, where StatusDesc
        /// is an object. Nothing ties the description to the code.
        /// </summary>
        private string status;
        private string statusdesc;
        /// <summary>
        /// Price is text; no arithmetic is done with it in this class.
        /// </summary>
        private string price;
        private string mobile;
        /// <summary>
        /// PayType is free text, not an enumeration, so any value is accepted.
        /// </summary>
        private string paytype;
        /// <summary>
        /// Created and Updated are strings, not DateTime values, so ordering them relies on their
        /// text format.
        /// </summary>
        private string created;
        private string updated;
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

        public RespondRunUpAnAccountOrderInfoCOrderDebtDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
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

        public string StatusDesc
        {
            get
            {
                return statusdesc;
            }
            set
            {
                statusdesc = value;
                RaisePropertyChangedEvent("StatusDesc");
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

        public string PayType
        {
            get
            {
                return paytype;
            }
            set
            {
                paytype = value;
                RaisePropertyChangedEvent("PayType");
            }
        }

        public string Created
        {
            get
            {
                return created;
            }
            set
            {
                created = value;
                RaisePropertyChangedEvent("Created");
            }
        }

        public string Updated
        {
            get
            {
                return updated;
            }
            set
            {
                updated = value;
                // Setting Updated does not touch Created or any other field.
                RaisePropertyChangedEvent("Updated");
            }
        }
    }
}
