/*
 * Couples an action string with one queue description, a RespondQueueAreaQueueInfoDTOViewModel.
 * The constructor creates that description, so queueInfo is non-null until it is replaced.
 */
using System;
namespace DtoMapDtoModel
{
    /// <summary>
    /// 队列数据
    /// </summary>
    public class RespondQueueAreaQueueDTOViewModel : NotifyObject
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

        public RespondQueueAreaQueueDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            queueinfo = new RespondQueueAreaQueueInfoDTOViewModel();
        }
        /// <summary>
        /// 动作
        /// </summary>
        private string action;
        public string Action
        {
            // Action is free text with no set of allowed values checked here, and a new instance
            // reads null.
            set { action = value; RaisePropertyChangedEvent("Action"); }
            get { return action; }
        }
        /// <summary>
        /// 队列
        /// </summary>
        private RespondQueueAreaQueueInfoDTOViewModel queueinfo;
        public RespondQueueAreaQueueInfoDTOViewModel queueInfo
        {
            // Assigning null is accepted and still calls RaisePropertyChangedEvent, after which
            // code reading queueInfo.Name would throw NullReferenceException.
            set { queueinfo = value; RaisePropertyChangedEvent("queueInfo"); }
            get { return queueinfo; }
        }
       
    }
}
