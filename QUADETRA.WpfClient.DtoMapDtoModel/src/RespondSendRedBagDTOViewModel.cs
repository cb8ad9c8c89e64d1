/*
 * Wraps a red-packet response made of a success flag, a list of RedBagInfoDTOViewModel entries and
 * a message. The constructor creates an empty list, so DataItems is non-null, while Result
 * defaults to false and Msg to null.
 */
using System.Collections.Generic;

namespace DtoMapDtoModel
{
    /// <summary>
    /// 庆典推广和红包打印信息
    /// </summary>
    public class RespondSendRedBagDTOViewModel : NotifyObject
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
        private bool result;
        private List<RedBagInfoDTOViewModel> dataitems;
        private string msg;

        public RespondSendRedBagDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            // DataItems is a List, not an ObservableCollection, so Add or Remove raises no
            // notification. A bound view refreshes only when a new list is assigned through the
            // setter.
            dataitems = new List<RedBagInfoDTOViewModel>();
        }

        /// <summary>
        /// 请求是否成功
        /// </summary>
        public bool Result
        {
            set { result = value; RaisePropertyChangedEvent("Result"); }
            get { return result; }
        }
        /// <summary>
        /// 红包打印主题信息
        /// </summary>
        public List<RedBagInfoDTOViewModel> DataItems
        {
            set { dataitems = value; RaisePropertyChangedEvent("DataItems"); }
            get { return dataitems; }
        }
        /// <summary>
        /// 错误信息备注
        /// </summary>
        public string Msg
        {
            set { msg = value; RaisePropertyChangedEvent("Msg"); }
            get { return msg; }
        }
        
        
    }
}
