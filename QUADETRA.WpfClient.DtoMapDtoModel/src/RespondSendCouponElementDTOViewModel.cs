/*
 * Pairs a string ID with a display Name for one choice in the coupon form's voucher and
 * member-level lists. Each setter raises a change event named after its property, and both values
 * stay null until assigned.
 */
namespace DtoMapDtoModel
{
    public class RespondSendCouponElementDTOViewModel : NotifyObject
    {
        public RespondSendCouponElementDTOViewModel()
        {
            this.ViewTag=new DynamicViewModel();

        }
        private object viewtag;
        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; RaisePropertyChangedEvent("ViewTag"); }
        }
        private string id;
        public string ID
        {
            get { return this.id; }
            set { this.id = value; RaisePropertyChangedEvent("ID"); }
        }
        private string name;
        public string Name
        {
            get { return this.name; }
            set { this.name = value; RaisePropertyChangedEvent("Name"); }
        }
    }
}
