/*
 * Wraps a list of staff members together with a result flag, a message and an action string. The
 * constructor creates an empty ObservableCollection of StaffDTOViewModel, so DataItem is non-null,
 * while Result starts false and Msg and Action start null.
 */
using System;
using System.Collections.ObjectModel;

namespace DtoMapDtoModel
{
    /// <summary>
    /// 通用成员数据
    /// </summary>
    public class StaffResultDTOViewModel : NotifyObject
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

        public StaffResultDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            // Adding staff to this collection raises CollectionChanged. Assigning a new collection
            // instead calls RaisePropertyChangedEvent with "DataItem", singular as the property is
            // named.
            dataitem = new ObservableCollection<StaffDTOViewModel>();
        }

        /// <summary>
        /// 调用方法结果
        /// </summary>
        private bool result;
        public bool Result
        {
            // Result and Msg are set separately: a false Result does not require a message, and
            // nothing here checks that they agree.
            set { result = value; RaisePropertyChangedEvent("Result"); }
            get { return result; }
        }
        /// <summary>
        /// 成员信息集合
        /// </summary>
        private ObservableCollection<StaffDTOViewModel> dataitem;
        public ObservableCollection<StaffDTOViewModel> DataItem
        {
            set { dataitem = value; RaisePropertyChangedEvent("DataItem"); }
            get { return dataitem; }
        }
        /// <summary>
        /// 信息
        /// </summary>
        private string msg;
        public string Msg
        {
            set { msg = value; RaisePropertyChangedEvent("Msg"); }
            get { return msg; }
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

       
    }
}
