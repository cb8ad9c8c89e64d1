/*
 * Holds the recipient-side details of one coupon-sending log entry: Mobile, Number, Remaining,
 * Active with ActiveLabel, and StartTime, EndTime and Created. Every value is a string, including
 * the counts and the times, so no parsing, arithmetic or date checks happen here.
 */
namespace DtoMapDtoModel
{
    public class RespondSendCouponLogsCVoucherOrderDTOViewModel : NotifyObject
    {
        public RespondSendCouponLogsCVoucherOrderDTOViewModel()
        {
            this.ViewTag=new DynamicViewModel();

        }
        private object viewtag;
        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; RaisePropertyChangedEvent("ViewTag"); }
        }
        private string mobile;
        public string Mobile
        {
            get { return this.mobile; }
            set { this.mobile = value; RaisePropertyChangedEvent("Mobile"); }
        }
        private string number;
        public string Number
        {
            get { return this.number; }
            set { this.number = value; RaisePropertyChangedEvent("Number"); }
        }
        /// <summary>
        /// Remaining is text, so callers that compare or add it must convert it first and handle
        /// input that isn't a number.
        /// </summary>
        private string remaining;
        public string Remaining
        {
            get { return this.remaining; }
            set { this.remaining = value; RaisePropertyChangedEvent("Remaining"); }
        }
        /// <summary>
        /// Active is a string here, while the Active filter on the log request model is an int, so
        /// matching the two needs a conversion.
        /// </summary>
        private string active;
        public string Active
        {
            get { return this.active; }
            set { this.active = value; RaisePropertyChangedEvent("Active"); }
        }
        private string starttime;
        public string StartTime
        {
            get { return this.starttime; }
            set { this.starttime = value; RaisePropertyChangedEvent("StartTime"); }
        }
        private string endtime;
        public string EndTime
        {
            get { return this.endtime; }
            set { this.endtime = value; RaisePropertyChangedEvent("EndTime"); }
        }
        private string created;
        public string Created
        {
            get { return this.created; }
            set { this.created = value; RaisePropertyChangedEvent("Created"); }
        }
        /// <summary>
        /// ActiveLabel is not derived from Active here; the two are set independently.
        /// </summary>
        private string activelabel;
        public string ActiveLabel
        {
            get { return this.activelabel; }
            set { this.activelabel = value; RaisePropertyChangedEvent("ActiveLabel"); }
        }
    }
}
