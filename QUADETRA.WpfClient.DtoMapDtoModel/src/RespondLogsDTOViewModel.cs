/*
 * Backs a paged operation-log view: it carries the log rows, a paging object, search inputs (start
 * time, end time and content text), a button-visibility flag, two paging-button enabled flags and
 * a page number text. Each setter writes its field and then calls RaisePropertyChangedEvent with
 * the matching property name. Nothing here computes paging, so the caller must set the enabled
 * flags and PageNoText.
 */
using System;
using System.Collections.ObjectModel;
using LorveZo.DataTransportObject.LogsModel;

namespace DtoMapDtoModel
{
    public class RespondLogsDTOViewModel:NotifyObject
    {
        private Object viewtag;

        public Object ViewTag
        {
            get { return viewtag; }
            set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); }
        }

        public RespondLogsDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
            // PagingData is created through the field, so no change call is made for it at
            // construction; Logs is not created and stays null until it is assigned, so code that
            // reads Logs before a load must allow for null.
            pagingdata = new PagingDTOViewModel();
        }

        private ObservableCollection<OperationlogShowModel> logs;

        public ObservableCollection<OperationlogShowModel> Logs
        {
            get { return logs; }
            set { logs = value;RaisePropertyChangedEvent("Logs"); }
        }

        private PagingDTOViewModel pagingdata;

        public PagingDTOViewModel PagingData
        {
            get { return pagingdata; }
            set { pagingdata = value; RaisePropertyChangedEvent("PagingData"); }
        }

        /// <summary>
        /// Start and end times are kept as raw text, and this class checks neither their format nor
        /// that one comes before the other.
        /// </summary>
        private string starttime;

        public string StartTime
        {
            get { return starttime; }
            set { starttime = value; RaisePropertyChangedEvent("StartTime"); }
        }

        private string enttime;

        public string EntTime
        {
            get { return enttime; }
            set { enttime = value; RaisePropertyChangedEvent("EntTime"); }
        }

        private string searchcontent;

        public string SearchContent
        {
            get { return searchcontent; }
            set { searchcontent = value; RaisePropertyChangedEvent("SearchContent"); }
        }

        private bool isshowbutton;

        public bool IsShowButton
        {
            get { return isshowbutton; }
            set { isshowbutton = value; RaisePropertyChangedEvent("IsShowButton"); }
        }

        /// <summary>
        /// Both paging-button flags default to false, so both buttons read as disabled until the
        /// caller sets them.
        /// </summary>
        private bool uppagebtnenabled;

        public bool UpPageBtnEnabled
        {
            get { return uppagebtnenabled; }
            set { uppagebtnenabled = value; RaisePropertyChangedEvent("UpPageBtnEnabled"); }
        }

        private bool nextpagebtnenabled;

        public bool NextPageBtnEnabled
        {
            get { return nextpagebtnenabled; }
            set { nextpagebtnenabled = value; RaisePropertyChangedEvent("NextPageBtnEnabled"); }
        }

        private string pagenotext;

        public string PageNoText
        {
            get { return pagenotext; }
            set { pagenotext = value; RaisePropertyChangedEvent("PageNoText"); }
        }
        private bool showthirdpartstate;

        public bool ShowThirdPartState
        {
            get { return showthirdpartstate; }
            set { showthirdpartstate = value; RaisePropertyChangedEvent("ShowThirdPartState"); }
        }
    }
}
