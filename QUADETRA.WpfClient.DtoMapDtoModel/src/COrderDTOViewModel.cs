/*
 * Holds one order's fields as bindable properties. Each setter stores the value in its backing
 * field and then calls the inherited RaisePropertyChangedEvent with the property's name. The
 * constructor fills ViewTag with a new DynamicViewModel, so a fresh instance never has a null
 * ViewTag. Most values, including prices and times, are kept as strings and pass through
 * unchanged. Only Index and OrderAudit are integers.
 */
namespace DtoMapDtoModel
{
    public class COrderDTOViewModel : NotifyObject
    {
        #region

        private object viewtag;

        /// <summary>
        /// ViewTag is typed object, so any value may be stored. The setter does not compare with
        /// the old value, so assigning the same object again still raises the event.
        /// </summary>
        public object ViewTag
        {
            get { return viewtag; }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        private string id;

        private string sn;

        private string totalprice;

        private string realprice;

        private string created;

        private string checktime;

        private string orderfrom;

        private int index;

        private string updatedtime;

        private string ishandover;

        private string privilegename;

        private string employeename;

        private int orderaudit;

        #endregion

        /// <summary>
        /// ViewTag is set through its property rather than its field, so the change event is raised
        /// during construction, before any outside code holds a reference to the new object.
        /// </summary>
        public COrderDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }

        public string ID
        {
            get { return id; }
            set
            {
                id = value;
                // The string passed here must equal the property name exactly; renaming ID without
                // changing it would report a name that no longer matches any property.
                RaisePropertyChangedEvent("ID");
            }
        }

        public string SN
        {
            get { return sn; }
            set
            {
                sn = value;
                RaisePropertyChangedEvent("SN"); 
            }
        }

        public string TotalPrice
        {
            get { return totalprice; }
            set
            {
                // The assignment and the event call share one line but still run in order, field
                // first, so a listener that reads TotalPrice during the event sees the new value.
                totalprice = value; RaisePropertyChangedEvent("TotalPrice"); 
            }
        }

        public string RealPrice
        {
            get { return realprice; }
            set
            {
                realprice = value;
                RaisePropertyChangedEvent("RealPrice"); 
            }
        }

        public string Created
        {
            get { return created; }
            set
            {
                created = value;
                RaisePropertyChangedEvent("Created"); 
            }
        }

        public string CheckTime
        {
            get { return checktime; }
            set
            {
                checktime = value;
                RaisePropertyChangedEvent("CheckTime"); 
            }
        }

        public string OrderFrom
        {
            get { return orderfrom; }
            set
            {
                orderfrom = value;
                RaisePropertyChangedEvent("OrderFrom"); 
            }
        }

        /// <summary>
        /// Index is an int that starts at 0, so an instance that was never given an index looks the
        /// same as one assigned 0.
        /// </summary>
        public int Index
        {
            get { return index; }
            set
            {
                index = value;
                RaisePropertyChangedEvent("Index"); 
            }
        }

        public string UpdatedTime
        {
            get { return updatedtime; }
            set
            {
                updatedtime = value;
                RaisePropertyChangedEvent("UpdatedTime"); 
            }
        }

        public string IsHandOver
        {
            get { return ishandover; }
            set
            {
                ishandover = value;
                RaisePropertyChangedEvent("IsHandOver"); 
            }
        }

        public string PrivilegeName
        {
            get { return privilegename; }
            set
            {
                privilegename = value;
                RaisePropertyChangedEvent("PrivilegeName"); 
            }
        }

        public string EmployeeName
        {
            get { return employeename; }
            set
            {
                employeename = value;
                RaisePropertyChangedEvent("EmployeeName"); 
            }
        }

        /// <summary>
        /// OrderAudit starts at 0 like Index, and the setter places no range on it, so any int is
        /// accepted and reported.
        /// </summary>
        public int OrderAudit
        {
            get { return orderaudit; }
            set
            {
                orderaudit = value;
                RaisePropertyChangedEvent("OrderAudit"); 
            }
        }
    }
}
