/*
 * Holds only the Name of the voucher attached to one coupon-sending log entry. Assigning Name
 * stores it and raises a change event; it stays null until set.
 */
namespace DtoMapDtoModel
{
    public class RespondSendCouponLogsCVoucherDTOViewModel : NotifyObject
    {
        public RespondSendCouponLogsCVoucherDTOViewModel()
        {
            this.ViewTag=new DynamicViewModel();

        }
        private object viewtag;
        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; RaisePropertyChangedEvent("ViewTag"); }
        }
        private string name;
        public string Name
        {
            get { return this.name; }
            set { this.name = value; RaisePropertyChangedEvent("Name"); }
        }
    }
}
