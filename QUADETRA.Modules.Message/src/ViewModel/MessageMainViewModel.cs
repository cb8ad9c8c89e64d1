/*
 * Hosts the message center: one shared instance loads a named sub-view into MessageRegion and
 * keeps the unread counts in MessageCount. Counts are recomputed from MessageService at
 * construction, after each view switch, and whenever MessageNotifyEvent or MsgCenterNotifyEvent is
 * published, with the handlers run on the UI thread.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using WpfClient.Moudlues.Message.Model;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;

namespace WpfClient.Moudlues.Message.ViewModel
{
    /// <summary>
    /// 消息中心主界面：切换微信、呼叫、来电、系统消息、声音设置子界面，并显示各类未读数量
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class MessageMainViewModel : ScViewModelBase
    {
        /// <summary>
        /// 子界面所在区域
        /// </summary>
        public const string MessageRegionName = "MessageRegion";

        private readonly IEventAggregator _eventAggregator;
        private readonly MessageService _service = new MessageService();
        private MessageCountModel _messageCount = new MessageCountModel();

        [ImportingConstructor]
        public MessageMainViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            ShowViewCommand = new RelayCommand(ShowView);
            // 消息被处理、删除或点击"消息"按钮时重新统计未读数量
            _eventAggregator.GetEvent<MessageNotifyEvent>().Subscribe(b => RefreshCount(), ThreadOption.UIThread, true, null);
            // Both subscriptions pass true to keep the handler strongly referenced, so this shared
            // instance keeps reacting without any other reference holding it.
            _eventAggregator.GetEvent<MsgCenterNotifyEvent>().Subscribe(b => RefreshCount(), ThreadOption.UIThread, true, null);
            RefreshCount();
        }

        /// <summary>
        /// 切换子界面Command，参数为子界面导出名
        /// </summary>
        public ICommand ShowViewCommand { get; set; }

        /// <summary>
        /// 未读数量
        /// </summary>
        public MessageCountModel MessageCount
        {
            get { return _messageCount; }
            set
            {
                _messageCount = value;
                RaisePropertyChangedEvent("MessageCount");
            }
        }

        private void ShowView(object viewName)
        {
            // A null parameter does nothing; any other value is converted with ToString and used
            // as the view's export name.
            if (viewName == null) return;
            RegionManage.LoadRegionView(viewName.ToString(), MessageRegionName);
            RefreshCount();
        }

        /// <summary>
        /// 从本地数据库重新统计未读数量
        /// </summary>
        public void RefreshCount()
        {
            // Replacing the whole model raises one change notification, so bindings to all of its
            // members refresh together.
            MessageCount = _service.GetNoReadMessageCount();
        }
    }
}
