/*
 * Groups one takeaway list row for binding: a COrder, a User and a TakeAwayOrder object, plus
 * IsChecked and Index. The constructor creates all three objects, so nested bindings start on
 * non-null objects. Each setter stores the value and then calls RaisePropertyChangedEvent with the
 * property's name.
 */
namespace DtoMapDtoModel
{
    public class TakeAwayOrdersDTOViewModel : NotifyObject
    {
        private object viewtag;

        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; this.RaisePropertyChangedEvent("ViewTag"); }
        }
        public TakeAwayOrdersDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            this.corder = new TakeAwayCOrderDTOViewModel();
            this.user = new TakeAwayOrderUserDTOViewModel();
            this.takeawayorder = new TakeAwayOrderDTOViewModel();
        }
        /// <summary>
        /// IsChecked starts false and changes only when set, and this class does not count or
        /// collect checked rows.
        /// </summary>
        private bool ischecked;

        public bool IsChecked
        {
            get { return this.ischecked; }
            set { this.ischecked = value; this.RaisePropertyChangedEvent("IsChecked"); }
        }
        /// <summary>
        /// Index is an int starting at 0 with no link to the row's position in any list, so
        /// whatever fills the list must set it.
        /// </summary>
        private int index;

        public int Index
        {
            get { return this.index; }
            set { this.index = value; this.RaisePropertyChangedEvent("Index"); }
        }
        private TakeAwayCOrderDTOViewModel corder;

        public TakeAwayCOrderDTOViewModel COrder
        {
            get { return this.corder; }
            set { this.corder = value; this.RaisePropertyChangedEvent("COrder"); }
        }
        private TakeAwayOrderUserDTOViewModel user;

        public TakeAwayOrderUserDTOViewModel User
        {
            get { return this.user; }
            set { this.user = value; this.RaisePropertyChangedEvent("User"); }
        }
        private TakeAwayOrderDTOViewModel takeawayorder;

        public TakeAwayOrderDTOViewModel TakeAwayOrder
        {
            get { return this.takeawayorder; }
            set { this.takeawayorder = value; this.RaisePropertyChangedEvent("TakeAwayOrder"); }
        }
    }
}
