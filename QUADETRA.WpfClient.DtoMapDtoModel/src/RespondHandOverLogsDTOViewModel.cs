/*
 * Holds one page of hand-over log records together with paging state and two flags for the
 * first-page and last-page controls. Paging is created by the constructor, but List stays null
 * until a collection is assigned, so readers must expect null on a new instance. Nothing here ties
 * FirstPageEnabled or LastPageEnabled to Paging; whoever fills the page sets them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LorveZo.DataTransportObject.HandOver;

namespace DtoMapDtoModel
{
    public class RespondHandOverLogsDTOViewModel:NotifyObject
    {
        private object viewtag;
        private ObservableCollection<HandOverLogs> list;
        private PagingDTOViewModel paging;
        private bool firstpageenabled;
        private bool lastpageenabled;
        public object ViewTag
        {
            get
            {
                return viewtag;
            }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        public RespondHandOverLogsDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            paging = new PagingDTOViewModel();
        }      

        public ObservableCollection<HandOverLogs> List
        {
            get
            {
                return list;
            }
            // Replacing the collection calls RaisePropertyChangedEvent("List"); adding or removing
            // items on the current collection does not pass through this setter and is reported
            // only by the ObservableCollection's own CollectionChanged event.
            set
            {
                list = value;
                RaisePropertyChangedEvent("List");
            }
        }
        public PagingDTOViewModel Paging
        {
            get
            {
                return paging;
            }
            set
            {
                paging = value;
                RaisePropertyChangedEvent("Paging");
            }
        }
        /// <summary>
        /// 首页是否可用
        /// </summary>
        public bool FirstPageEnabled
        {
            get
            {
                return firstpageenabled;
            }
            set
            {
                firstpageenabled = value;
                RaisePropertyChangedEvent("FirstPageEnabled");
            }
        }
        /// <summary>
        /// 尾页是否可用
        /// </summary>
        public bool LastPageEnabled
        {
            get
            {
                return lastpageenabled;
            }
            set
            {
                lastpageenabled = value;
                RaisePropertyChangedEvent("LastPageEnabled");
            }
        }
    }
}
