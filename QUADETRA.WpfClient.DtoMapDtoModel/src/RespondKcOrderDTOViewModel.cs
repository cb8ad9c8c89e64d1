/*
 * Holds the state of a paged list of KcOrderDTOViewModel rows for binding: the rows, a
 * PagingDTOViewModel, a tab index, two page button flags, page number text and search and date
 * filters. The constructor creates an empty Order collection and a new paging object, the flags
 * start false, TabControlIndex starts at 0 and the strings start null. Every setter saves the
 * value in its field and then calls RaisePropertyChangedEvent with the property's name.
 */
using System.Collections.ObjectModel;

namespace DtoMapDtoModel
{
    public class RespondKcOrderDTOViewModel : NotifyObject
    {
        private object viewtag;

        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; this.RaisePropertyChangedEvent("ViewTag"); }
        }

        public RespondKcOrderDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            this.order = new ObservableCollection<KcOrderDTOViewModel>();
            this.pagingdto = new PagingDTOViewModel();
        }
        
        /// <summary>
        /// Swapping the collection raises a notification for Order, while items added to the
        /// current instance do not pass through this setter.
        /// </summary>
        private ObservableCollection<KcOrderDTOViewModel> order;

        public ObservableCollection<KcOrderDTOViewModel> Order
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
        /// <summary>
        /// TabControlIndex is an int starting at 0, with no range check against any tab count.
        /// </summary>
        private int tabcontrolindex;

        public int TabControlIndex
        {
            get { return this.tabcontrolindex; }
            set { this.tabcontrolindex = value; this.RaisePropertyChangedEvent("TabControlIndex"); }
        }
        /// <summary>
        /// UpPageBtnEnabled and NextPageBtnEnabled are independent bools starting false. No code
        /// here ties them to PagingDTO or PageNo, so whatever changes the page must update them
        /// too.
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
