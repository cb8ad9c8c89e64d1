/*
 * Pairs an action string with the queue entry it applies to. The constructor creates an empty
 * RequestQueueAreaInfoDTOViewModel, so callInfo is non-null from the start.
 */
using System;
namespace DtoMapDtoModel
{
    /// <summary>
    /// 呼叫顾客返回
    /// </summary>
    public class RespondQueueAreaCallItemResultDTOViewModel : NotifyObject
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

        public RespondQueueAreaCallItemResultDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            callinfo = new RequestQueueAreaInfoDTOViewModel();
        }
        /// <summary>
        /// 动作
        /// </summary>
        private string action;
        public string Action
        {
            set { action = value; RaisePropertyChangedEvent("Action"); }
            get { return action; }
        }
        /// <summary>
        /// 队列排队情况
        /// </summary>
        private RequestQueueAreaInfoDTOViewModel callinfo;
        public RequestQueueAreaInfoDTOViewModel callInfo
        {
            // The name passed is the lowercase-first "callInfo", matching the property exactly.
            // Replacing the entry notifies here, while edits inside the entry notify only on the
            // entry.
            set { callinfo = value; RaisePropertyChangedEvent("callInfo"); }
            get { return callinfo; }
        }
       
    }
}
