/*
 * Result of taking a queue number: it combines the action-plus-entry record in dataInfo with the
 * queue's own details in queueInfo. Both are constructed up front, and each builds its own nested
 * child, so a new instance already has a full tree of empty objects.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// 获取排队号码数据
    /// </summary>
    public class RespondQueueAreaGetNumResultDTOViewModel : NotifyObject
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

        public RespondQueueAreaGetNumResultDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            datainfo = new RespondQueueAreaCallItemResultDTOViewModel();
            // queueInfo here is a RespondQueueAreaQueueDTOViewModel, which itself contains another
            // property named queueInfo. A binding path to the queue name is therefore
            // queueInfo.queueInfo.Name.
            queueinfo = new RespondQueueAreaQueueDTOViewModel();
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
        /// <summary>
        /// 队列详细
        /// </summary>
        private RespondQueueAreaQueueDTOViewModel queueinfo;
        public RespondQueueAreaQueueDTOViewModel queueInfo
        {
            set { queueinfo = value; RaisePropertyChangedEvent("queueInfo"); }
            get { return queueinfo; }
        }
        
    }
}
