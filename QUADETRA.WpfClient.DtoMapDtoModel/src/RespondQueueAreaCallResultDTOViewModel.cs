/*
 * Outer wrapper of a call-customer response. It holds a single
 * RespondQueueAreaCallItemResultDTOViewModel, created in the constructor so that dataInfo and its
 * nested callInfo are both non-null on a new object.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// 呼叫顾客返回
    /// </summary>
    public class RespondQueueAreaCallResultDTOViewModel : NotifyObject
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

        public RespondQueueAreaCallResultDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            // Constructing this object therefore builds three levels: this result, the item result
            // and the item's queue entry.
            datainfo = new RespondQueueAreaCallItemResultDTOViewModel();
        }

        /// <summary>
        /// 队列排队情况
        /// </summary>
        private RespondQueueAreaCallItemResultDTOViewModel datainfo;
        public RespondQueueAreaCallItemResultDTOViewModel dataInfo
        {
            set { datainfo = value; RaisePropertyChangedEvent("dataInfo"); }
            get { return datainfo; }
        }
        
    }
}
