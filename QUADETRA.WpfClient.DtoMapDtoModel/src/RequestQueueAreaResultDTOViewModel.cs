/*
 * Wraps one page of queue entries together with its paging information for binding. The
 * constructor creates an empty ObservableCollection and a new RollBackPagingDTOViewModel, so both
 * properties start non-null.
 */
using System.Collections.ObjectModel;

namespace DtoMapDtoModel
{
    /// <summary>
    /// 队列排队情况数据
    /// </summary>
    public class RequestQueueAreaResultDTOViewModel : NotifyObject
    {
        /// <summary>
        /// 显示标致
        /// </summary>
        private object viewtag;
        public object ViewTag
        {
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
            get { return viewtag; }
        }

        public RequestQueueAreaResultDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            // Adding or removing entries raises CollectionChanged from the ObservableCollection
            // itself. Replacing the whole collection through DataItems instead calls
            // RaisePropertyChangedEvent with "DataItems", which is what lets a bound list pick up
            // the new instance.
            dataitems = new ObservableCollection<RequestQueueAreaInfoDTOViewModel>();
            pageinfo = new RollBackPagingDTOViewModel();
        }

        /// <summary>
        /// 队列排队情况
        /// </summary>
        private ObservableCollection<RequestQueueAreaInfoDTOViewModel> dataitems;
        public ObservableCollection<RequestQueueAreaInfoDTOViewModel> DataItems
        {
            set { dataitems = value; RaisePropertyChangedEvent("DataItems"); }
            get { return dataitems; }
        }
        /// <summary>
        /// 分页信息
        /// </summary>
        private RollBackPagingDTOViewModel pageinfo;
        public RollBackPagingDTOViewModel pageInfo
        {
            set { pageinfo = value; RaisePropertyChangedEvent("pageInfo"); }
            get { return pageinfo; }
        }
       
    }
}
