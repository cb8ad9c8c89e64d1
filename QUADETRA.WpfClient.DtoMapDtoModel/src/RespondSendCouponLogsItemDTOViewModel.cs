/*
 * Represents one coupon-sending log row as two nested parts: CVoucher for the voucher and
 * CVoucherOrder for the order details. Both are created in the constructor, so on a fresh
 * instance, bindings to their fields don't meet a null parent.
 */
namespace DtoMapDtoModel
{
    public class RespondSendCouponLogsItemDTOViewModel : NotifyObject
    {
        public RespondSendCouponLogsItemDTOViewModel()
        {
            this.ViewTag=new DynamicViewModel();
            this.cvoucher = new RespondSendCouponLogsCVoucherDTOViewModel();
            this.cvoucherorder = new RespondSendCouponLogsCVoucherOrderDTOViewModel();
        }
        private object viewtag;
        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; RaisePropertyChangedEvent("ViewTag"); }
        }
        private RespondSendCouponLogsCVoucherDTOViewModel cvoucher;
        public RespondSendCouponLogsCVoucherDTOViewModel CVoucher
        {
            get { return this.cvoucher; }
            set { this.cvoucher = value; RaisePropertyChangedEvent("CVoucher"); }
        }
        /// <summary>
        /// The setters replace the whole nested object and have no null check, so assigning null
        /// here makes later reads of its fields throw.
        /// </summary>
        private RespondSendCouponLogsCVoucherOrderDTOViewModel cvoucherorder;
        public RespondSendCouponLogsCVoucherOrderDTOViewModel CVoucherOrder
        {
            get { return this.cvoucherorder; }
            set { this.cvoucherorder = value; RaisePropertyChangedEvent("CVoucherOrder"); }
        }
    }
}
