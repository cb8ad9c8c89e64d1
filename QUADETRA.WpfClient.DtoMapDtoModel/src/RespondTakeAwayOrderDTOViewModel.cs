/*
 * Holds a paged list of TakeAwayOrdersDTOViewModel rows for binding. It keeps a PagingData object,
 * date and search strings, page button flags, PageNoText, and the IsShowButton and
 * ShowThirdPartState flags. The constructor creates the empty OrderDatas collection and a new
 * paging object, while all flags start false and strings null. Every setter stores the value and
 * then calls RaisePropertyChangedEvent with the property's name.
 */
using System.Collections.ObjectModel;

namespace DtoMapDtoModel
{
    public class RespondTakeAwayOrderDTOViewModel : NotifyObject
    {
        private object viewtag;

        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; this.RaisePropertyChangedEvent("ViewTag"); }
        }
        public RespondTakeAwayOrderDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            this.orderdatas = new ObservableCollection<TakeAwayOrdersDTOViewModel>();
            this.pagingdata = new PagingDTOViewModel();
        }
        private ObservableCollection<TakeAwayOrdersDTOViewModel> orderdatas;

        public ObservableCollection<TakeAwayOrdersDTOViewModel> OrderDatas
        {
            get { return this.orderdatas; }
            set { this.orderdatas = value; this.RaisePropertyChangedEvent("OrderDatas"); }
        }
        /// <summary>
        /// The paging property is named PagingData here, not PagingDTO as in the other list
        /// holders, so a binding path written for one will not match the other.
        /// </summary>
        private PagingDTOViewModel pagingdata;

        public PagingDTOViewModel PagingData
        {
            get { return this.pagingdata; }
            set { this.pagingdata = value; this.RaisePropertyChangedEvent("PagingData"); }
        }
        private string starttime;

        public string StartTime
        {
            get { return this.starttime; }
            set { this.starttime = value; this.RaisePropertyChangedEvent("StartTime"); }
        }
        /// <summary>
        /// The end-of-range property is spelled EntTime and its notification uses the same
        /// spelling, so a binding written as EndTime does not reach it.
        /// </summary>
        private string enttime;

        public string EntTime
        {
            get { return this.enttime; }
            set { this.enttime = value; this.RaisePropertyChangedEvent("EntTime"); }
        }
        private string searchcontent;

        public string SearchContent
        {
            get { return this.searchcontent; }
            set { this.searchcontent = value; this.RaisePropertyChangedEvent("SearchContent"); }
        }
        /// <summary>
        /// IsShowButton starts false, like ShowThirdPartState, and neither is linked to any row
        /// data in this class.
        /// </summary>
        private bool isshowbutton;

        public bool IsShowButton
        {
            get { return this.isshowbutton; }
            set { this.isshowbutton = value; this.RaisePropertyChangedEvent("IsShowButton"); }
        }
        /// <summary>
        /// The page button flags are plain bools set from outside, and nothing here derives them
        /// from PagingData or PageNoText.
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
        private string pagenotext;

        public string PageNoText
        {
            get { return this.pagenotext; }
            set { this.pagenotext = value; this.RaisePropertyChangedEvent("PageNoText"); }
        }
        private bool showthirdpartstate;

        public bool ShowThirdPartState
        {
            get { return this.showthirdpartstate; }
            set { this.showthirdpartstate = value; this.RaisePropertyChangedEvent("ShowThirdPartState"); }
        }
    }
}
