/*
 * Declares two bindable classes. OrderDTOViewModel groups a CSeat, a COrder and a User object and
 * creates all three in its constructor, so nested bindings start on non-null objects.
 * CSeatDTOViewModel holds a single No string. Each setter stores into its field and then calls
 * RaisePropertyChangedEvent with the property's name.
 */
namespace DtoMapDtoModel
{
    public class OrderDTOViewModel : NotifyObject
    {
        private object viewtag;

        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; this.RaisePropertyChangedEvent("ViewTag"); }
        }
        public OrderDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            this.cseat = new CSeatDTOViewModel();
            this.corder = new COrderDTOViewModel();
            this.user = new UserDTOViewModel();
        }
        
        private CSeatDTOViewModel cseat;

        /// <summary>
        /// Replacing CSeat raises a notification for CSeat itself, while a change to No inside the
        /// seat is raised by the seat object.
        /// </summary>
        public CSeatDTOViewModel CSeat
        {
            get { return this.cseat; }
            set { this.cseat = value; this.RaisePropertyChangedEvent("CSeat"); }
        }

        private COrderDTOViewModel corder;

        public COrderDTOViewModel COrder
        {
            get { return this.corder; }
            set { this.corder = value; this.RaisePropertyChangedEvent("COrder"); }
        }

        private UserDTOViewModel user;

        public UserDTOViewModel User
        {
            get { return this.user; }
            set { this.user = value; this.RaisePropertyChangedEvent("User"); }
        }
    }
    public class CSeatDTOViewModel : NotifyObject
    {
        private object viewtag;

        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; this.RaisePropertyChangedEvent("ViewTag"); }
        }
        public CSeatDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }
        
        /// <summary>
        /// No starts null, because the seat's constructor only sets ViewTag.
        /// </summary>
        private string no;

        public string No
        {
            get { return this.no; }
            set { this.no = value; this.RaisePropertyChangedEvent("No"); }
        }
    }
}
