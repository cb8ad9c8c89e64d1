/*
 * Drives the WeChat message pane, which shows followers' messages filtered by read state and a
 * chat view for the selected user that grows by pages of 20 records. Both loads call
 * MessageService through a delegate on the thread pool and add the results to the bound
 * collections through the dispatcher. _loadVersion and _chatVersion are raised on every load, so
 * an earlier request that finishes after a newer one is discarded instead of mixing rows. Loading
 * a chat and clearing all messages publish MessageNotifyEvent so that other views recount unread
 * messages.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Expression.Interactivity.Core;
using Microsoft.Practices.Prism.Events;
using WpfClient.Moudlues.Message.Model;
using LorveZo.DataTransportObject.PagingModel;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.ViewTool;
using LorveZo.WpfClient.Transport.ClientService;

namespace WpfClient.Moudlues.Message.ViewModel
{
    /// <summary>
    /// 微信消息
    /// </summary>
    [Export]
    //UI按需创建
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class WechatMessageViewModel : ScViewModelBase
    {
        /// <summary>
        /// 每次多加载的聊天记录条数
        /// </summary>
        private const int ChatPageSize = 20;
        private readonly IEventAggregator _eventAggregator;
        private readonly MessageService _service = new MessageService();
        private readonly ObservableCollection<WeChatBody> _messageItems = new ObservableCollection<WeChatBody>();
        private readonly ObservableCollection<ChatContent> _chatContents = new ObservableCollection<ChatContent>();
        /// <summary>
        /// This is incremented on each list load, and a callback whose captured number no longer
        /// matches drops its results.
        /// </summary>
        private int _loadVersion;
        /// <summary>
        /// LoadChat uses the same scheme for chat loads.
        /// </summary>
        private int _chatVersion;
        /// <summary>
        /// Holds the last read-state filter, which is reused when ShowMsgCommand has no parameter
        /// and after clearing.
        /// </summary>
        private string _isNew = "1";
        /// <summary>
        /// Number of chat records requested: it is reset to 20 when a chat opens and raised by 20
        /// on each MoreChat, so two MoreChat calls request 60.
        /// </summary>
        private int _chatCount = ChatPageSize;
        private WeChatBody _currentUser;
        private string _chatUserName;
        private string _msgContent;
        private PagingDTO _paging;
        private Visibility _showData;
        private Visibility _showTip;

        [ImportingConstructor]
        public WechatMessageViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _paging = new PagingDTO();
            ShowData = Visibility.Visible;
            ShowTip = Visibility.Collapsed;
            ShowMsgCommand = new ActionCommand(p => ShowWeChatMsg(p == null ? _isNew : p.ToString()));
            ShowChatCommand = new ActionCommand(ShowChat);
            MoreChatCommand = new ActionCommand(MoreChat);
            SendMsgCommand = new ActionCommand(SendMsg);
            DeleteAllMsgCommand = new ActionCommand(DeleteAllMsg);
        }

        /// <summary>
        /// 显示聊天窗口的界面
        /// </summary>
        public IWechatMessage WechatMessage { get; set; }

        /// <summary>
        /// 按已读/未读显示微信消息Command
        /// </summary>
        public ICommand ShowMsgCommand { get; set; }
        /// <summary>
        /// 打开聊天记录Command，参数为微信消息
        /// </summary>
        public ICommand ShowChatCommand { get; set; }
        /// <summary>
        /// 加载更多聊天记录Command
        /// </summary>
        public ICommand MoreChatCommand { get; set; }
        /// <summary>
        /// 发送消息Command
        /// </summary>
        public ICommand SendMsgCommand { get; set; }
        /// <summary>
        /// 清除消息Command
        /// </summary>
        public ICommand DeleteAllMsgCommand { get; set; }

        /// <summary>
        /// 微信消息集合
        /// </summary>
        public ObservableCollection<WeChatBody> MessageItems
        {
            get { return _messageItems; }
        }

        /// <summary>
        /// 聊天记录
        /// </summary>
        public ObservableCollection<ChatContent> ChatContents
        {
            get { return _chatContents; }
        }

        /// <summary>
        /// 当前聊天用户
        /// </summary>
        public string ChatUserName
        {
            get { return _chatUserName; }
            set
            {
                _chatUserName = value;
                RaisePropertyChangedEvent("ChatUserName");
            }
        }

        /// <summary>
        /// 待发送的内容
        /// </summary>
        public string MsgContent
        {
            get { return _msgContent; }
            set
            {
                _msgContent = value;
                RaisePropertyChangedEvent("MsgContent");
            }
        }

        /// <summary>
        /// 分页信息
        /// </summary>
        public PagingDTO Paging
        {
            get { return _paging; }
            set
            {
                if (_paging != value)
                {
                    _paging = value;
                    RaisePropertyChangedEvent("Paging");
                }
            }
        }

        public Visibility ShowData
        {
            get { return _showData; }
            set
            {
                if (_showData != value)
                {
                    _showData = value;
                    RaisePropertyChangedEvent("ShowData");
                }
            }
        }

        public Visibility ShowTip
        {
            get { return _showTip; }
            set
            {
                if (_showTip != value)
                {
                    _showTip = value;
                    RaisePropertyChangedEvent("ShowTip");
                }
            }
        }

        /// <summary>
        /// 显示微信消息
        /// </summary>
        /// <param name="isNew">is_read_messages 参数</param>
        public void ShowWeChatMsg(string isNew)
        {
            _isNew = isNew;
            _messageItems.Clear();
            // The version is taken on the UI thread before the call starts, and the callback
            // compares it on a pool thread.
            var version = ++_loadVersion;
            // Only page 1 is requested, and the lambda reads _isNew when it runs rather than when
            // it is created.
            var func = new Func<WeChatMessageModel>(() => _service.GetWechatDatas(_isNew, 1));//封装Service调用
            func.BeginInvoke(res =>
            {
                // EndInvoke rethrows on this pool thread any exception raised by the service call.
                var result = func.EndInvoke(res);
                if (version != _loadVersion) return;
                // A missing or empty list switches to the tip view. An error message is shown only
                // when a result came back with Result false, so a null result shows the tip
                // silently.
                if (result == null || result.Data == null || result.Data.List == null || result.Data.List.Count == 0)
                {
                    ShowData = Visibility.Collapsed;
                    ShowTip = Visibility.Visible;
                    if (result != null && !result.Result)
                    {
                        HttpBaseHelper.Instance.ShowMessage("查询出错：" + result.Msg, "提示");
                    }
                    return;
                }
                foreach (var item in result.Data.List)
                {
                    // Each item is added by a separate synchronous dispatcher call that rechecks
                    // the version, so a reload started mid-loop stops any further adds.
                    Application.Current.Dispatcher.Invoke(new Action<WeChatBody>((msg) => { if (version == _loadVersion) _messageItems.Add(msg); }), item);
                }
                // These visibility and paging setters run on the pool thread after all items have
                // been added.
                ShowData = Visibility.Visible;
                ShowTip = Visibility.Collapsed;
                Paging = result.Data.Paging;
            }, null);
        }

        private void ShowChat(object param)
        {
            var user = param as WeChatBody;
            if (user == null) return;
            _currentUser = user;
            // Opening a chat resets the page count, so MoreChat calls made for a previous user do
            // not carry over.
            _chatCount = ChatPageSize;
            ChatUserName = user.Nickname;
            LoadChat();
            if (WechatMessage != null)
            {
                WechatMessage.ShowChatWindow();
            }
        }

        private void MoreChat()
        {
            if (_currentUser == null) return;
            _chatCount += ChatPageSize;
            LoadChat();
        }

        /// <summary>
        /// 加载当前用户的聊天记录，图片和语音消息的内容即其地址
        /// </summary>
        private void LoadChat()
        {
            _chatContents.Clear();
            var version = ++_chatVersion;
            // The user is captured so the callback keeps using it even if another chat opens
            // meanwhile; the version check then discards its rows.
            var user = _currentUser;
            var func = new Func<ChattingRecordsModel>(() => _service.GetChatContents(user.Id, _chatCount));
            func.BeginInvoke(res =>
            {
                var result = func.EndInvoke(res);
                if (version != _chatVersion) return;
                // A missing list returns silently before the Result check, so a failure without
                // data shows no message and publishes no notification.
                if (result == null || result.Data == null || result.Data.List == null) return;
                if (!result.Result)
                {
                    HttpBaseHelper.Instance.ShowMessage("查询出错：" + result.Msg, "提示");
                    return;
                }
                foreach (var item in result.Data.List)
                {
                    // Each record gets the chat user's avatar, and for image or voice records the
                    // Content is copied into ImageUrl or VoiceUrl for binding.
                    item.UserImgUrl = user.Headimgurl;
                    if ("image".Equals(item.MsgType)) item.ImageUrl = item.Content;
                    if ("voice".Equals(item.MsgType)) item.VoiceUrl = item.Content;
                    Application.Current.Dispatcher.Invoke(new Action<ChatContent>((msg) => { if (version == _chatVersion) _chatContents.Add(msg); }), item);
                }
                // 查看后消息变为已读，通知重新统计数量
                _eventAggregator.GetEvent<LorveZo.Tool.MefTool.MessageNotifyEvent>().Publish(true);
            }, null);
        }

        private void SendMsg()
        {
            // Nothing is sent when no chat is open or the text is null or empty; text made only of
            // whitespace is still sent.
            if (_currentUser == null || string.IsNullOrEmpty(MsgContent)) return;
            string errorMsg;
            if (_service.SendMessage(_currentUser.Id, MsgContent, out errorMsg))
            {
                MsgContent = string.Empty;
                // After a successful send the input is cleared and the chat is reloaded with the
                // current page count.
                LoadChat();
            }
            else
            {
                HttpBaseHelper.Instance.ShowMessage("发送失败：" + errorMsg, "提示");
            }
        }

        /// <summary>
        /// 清空消息
        /// </summary>
        private void DeleteAllMsg()
        {
            // The confirmation is posted to the dispatcher at Send priority, so both the dialog
            // and the delete run on the UI thread.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
            {
                if (new MessageBoxService().Show("确定清除所有微信消息吗？清除后无法恢复！", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // A non-empty return is shown as an error text, and the list is reloaded and
                    // the recount event published whether or not the delete reported one.
                    string res = _service.DeleteAllMessage(MessageType.WeChat);
                    if (!string.IsNullOrEmpty(res))
                    {
                        HttpBaseHelper.Instance.ShowMessage("清除微信消息发生异常:" + res);
                    }
                    _eventAggregator.GetEvent<LorveZo.Tool.MefTool.MessageNotifyEvent>().Publish(true);
                    ShowWeChatMsg(_isNew);
                }
            }));
        }
    }
}
