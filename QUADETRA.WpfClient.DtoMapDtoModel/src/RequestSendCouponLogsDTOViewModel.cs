/*
 * Carries the query for one page of coupon-sending logs: a paging object, a Mobile filter, a
 * Start/End range kept as strings and an integer Active filter. Each setter raises a change event
 * with its property name.
 */
namespace DtoMapDtoModel
{
    public class RequestSendCouponLogsDTOViewModel : NotifyObject
    {
        public RequestSendCouponLogsDTOViewModel()
        {
            this.ViewTag=new DynamicViewModel();
            // Paging is assigned through the field, so no event fires during construction, and
            // callers can set page fields without a null check.
            this.paging = new RequestPagingDTOViewModel();
        }
        private object viewtag;
        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; RaisePropertyChangedEvent("ViewTag"); }
        }
        private RequestPagingDTOViewModel paging;
        public RequestPagingDTOViewModel Paging
        {
            get { return this.paging; }
            set { this.paging = value; RaisePropertyChangedEvent("Paging"); }
        }
        private string mobile;
        public string Mobile
        {
            get { return this.mobile; }
            set { this.mobile = value; RaisePropertyChangedEvent("Mobile"); }
        }
        /// <summary>
        /// Start and End are stored exactly as given; no date parsing happens here, and nothing
        /// checks that Start comes before End.
        /// </summary>
        private string start;
        public string Start
        {
            get { return this.start; }
            set { this.start = value; RaisePropertyChangedEvent("Start"); }
        }
        private string end;
        public string End
        {
            get { return this.end; }
            set { this.end = value; RaisePropertyChangedEvent("End"); }
        }
        private int active;
        public int Active
        {
            get { return this.active; }
            set { this.active = value; RaisePropertyChangedEvent("Active"); }
        }
    }
}
