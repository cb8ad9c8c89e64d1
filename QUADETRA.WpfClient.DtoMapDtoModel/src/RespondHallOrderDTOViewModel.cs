/*
 * Holds the state of a paged list of OrderDTOViewModel rows for binding: the rows, a
 * PagingDTOViewModel, the selected tab index, the UpPageBtnEnabled and NextPageBtnEnabled flags,
 * the page number text and search filters. The constructor creates an empty Order collection and a
 * new paging object, while the bool flags start false and the strings null. Each setter stores
 * into its field and then calls RaisePropertyChangedEvent with the property's name.
 */
using System.Collections.ObjectModel;

namespace DtoMapDtoModel
{
    public class RespondHallOrderDTOViewModel : NotifyObject
    {
        private object viewtag;

        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; this.RaisePropertyChangedEvent("ViewTag"); }
        }

        public RespondHallOrderDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            this.order = new ObservableCollection<OrderDTOViewModel>();
            this.pagingdto = new PagingDTOViewModel();
        }
        
        /// <summary>
        /// Replacing Order raises a notification for Order, while adding or clearing rows in the
        /// existing collection uses the collection's own change events.
        /// </summary>
        private ObservableCollection<OrderDTOViewModel> order;

        public ObservableCollection<OrderDTOViewModel> Order
        {
            get { return this.order; }
            set { this.order = value; this.RaisePropertyChangedEvent("Order"); }
        }
        private PagingDTOViewModel pagingdto;

        public PagingDTOViewModel PagingDTO
        {
            get { return this.pagingdto; }
            set { this.pagingdto = value; this.RaisePropertyChangedEvent("PagingDTO"); }
        }
        private int tabcontrolindex;

        public int TabControlIndex
        {
            get { return this.tabcontrolindex; }
            set { this.tabcontrolindex = value; this.RaisePropertyChangedEvent("TabControlIndex"); }
        }
        /// <summary>
        /// Both button flags are false until something sets them, and this class does not compute
        /// them from PagingDTO or PageNo.
        /// </summary>
        private bool uppagebtnenabled;

        public bool UpPageBtnEnabled
        {
            get { return this.uppagebtnenabled; }
            set { this.uppagebtnenabled = value; this.RaisePropertyChangedEvent("UpPageBtnEnabled"); }
        }
        private bool nextpagebtnenabled;

        public bool NextPageBtnEnabled
        {
            get { return this.nextpagebtnenabled; }
            set { this.nextpagebtnenabled = value; this.RaisePropertyChangedEvent("NextPageBtnEnabled"); }
        }
        /// <summary>
        /// PageNo, StartTime and EndTime are strings with no parsing or ordering check here.
        /// </summary>
        private string pageno;

        public string PageNo
        {
            get { return this.pageno; }
            set { this.pageno = value; this.RaisePropertyChangedEvent("PageNo"); }
        }
        private string searchcontent;

        public string SearchContent
        {
            get { return this.searchcontent; }
            set { this.searchcontent = value; this.RaisePropertyChangedEvent("SearchContent"); }
        }
        private string starttime;

        public string StartTime
        {
            get { return this.starttime; }
            set { this.starttime = value; this.RaisePropertyChangedEvent("StartTime"); }
        }
        private string endtime;

        public string EndTime
        {
            get { return this.endtime; }
            set { this.endtime = value; this.RaisePropertyChangedEvent("EndTime"); }
        }
    }
}
