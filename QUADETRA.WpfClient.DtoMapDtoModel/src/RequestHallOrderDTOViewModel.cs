/*
 * Gathers query inputs for hall orders: an int Active, start and end time strings, a keyword and a
 * nested paging object. Each setter writes its field and then raises the inherited change event
 * with the property name. The constructor creates a RequestPagingDTOViewModel, so RequestPagingDTO
 * is non-null on a new instance.
 */
namespace DtoMapDtoModel
{
    public class RequestHallOrderDTOViewModel : NotifyObject
    {
        #region

        private object viewtag;

        public object ViewTag
        {
            get { return viewtag; }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        #endregion


        /// <summary>
        /// The paging object goes straight into its field, so only ViewTag raises an event during
        /// construction.
        /// </summary>
        public RequestHallOrderDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            requestpagingdto = new RequestPagingDTOViewModel();
        }

        private int active;

        private string stime;

        private string etime;

        private string keyword;

        private RequestPagingDTOViewModel requestpagingdto;

        public int Active
        {
            get { return active; }
            set
            {
                active = value;
                RaisePropertyChangedEvent("Active"); 
            }
        }

        /// <summary>
        /// STime and ETime are independent strings; nothing here checks that the start comes before
        /// the end or that either one is a valid time.
        /// </summary>
        public string STime
        {
            get { return stime; }
            set
            {
                stime = value;
                RaisePropertyChangedEvent("STime"); 
            }
        }

        public string ETime
        {
            get { return etime; }
            set
            {
                etime = value;
                RaisePropertyChangedEvent("ETime"); 
            }
        }

        public string Keyword
        {
            get { return keyword; }
            set
            {
                keyword = value;
                RaisePropertyChangedEvent("Keyword"); 
            }
        }

        public RequestPagingDTOViewModel RequestPagingDTO
        {
            get { return requestpagingdto; }
            set
            {
                requestpagingdto = value;
                RaisePropertyChangedEvent("RequestPagingDTO"); 
            }
        }
    }
}
