/*
 * Backs a paged list of call messages in which the constructor wires three commands and starts a
 * first load, and every command path ends in LoadDatas. ShowMessage passes its command parameter
 * to SetQueryCondition, which moves the shared _pageIndex and _type fields that the background
 * query reads. LoadDatas runs the service call on a worker thread, then adds each returned item on
 * the UI dispatcher and switches ShowData and ShowTip between the list and the empty tip. The
 * _loadVersion counter lets results from a superseded load fall away, so only the newest request
 * fills MessageItems. Marking and clearing both publish MessageNotifyEvent with true and then
 * reload.
 */
using Microsoft.Expression.Interactivity.Core;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using WpfClient.Moudlues.Message.Model;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.ViewTool;
using LorveZo.WpfClient.Transport.ClientService;

namespace WpfClient.Moudlues.Message.ViewModel
{
    /// <summary>
    /// 呼叫消息 
    /// </summary>
    [Export]
    //UI按需创建
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class CallMessageViewModel : ScViewModelBase
    {
        private readonly IEventAggregator _eventAggregator;
        private ObservableCollection<MessageBody> _messageItems;
        /// <summary>
        /// Raised by every LoadDatas call; a load callback whose captured version no longer matches
        /// drops its results.
        /// </summary>
        private int _loadVersion;
        #region service
        private readonly MessageService _service = new MessageService();
        #endregion

        [ImportingConstructor]
        public CallMessageViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            // Gives bindings a non-null Paging until the first successful load replaces it.
            _paging = new Paging();
            
            ShowData = Visibility.Visible;
            ShowTip = Visibility.Collapsed;
            _messageItems = new ObservableCollection<MessageBody>();
            ShowMsgCommand = new ActionCommand(ShowMessage);
            MarkMsgCommand = new ActionCommand(MarkMessage);
            DeleteAllMsgCommand = new ActionCommand(DeleteAllMsg);
            // First load uses the field defaults, type "all" and page 1.
            LoadDatas();
        }
        /// <summary>
        /// 清空消息
        /// </summary>
        private void DeleteAllMsg()
        {
            // Queued on the UI dispatcher at Send priority, so the confirmation dialog and the
            // reload start on the UI thread.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
            {
                if (new MessageBoxService().Show("确定清除所有呼叫消息吗？清除后无法恢复！", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // A non-empty return string is treated as the error text; null or empty means
                    // the clear succeeded.
                    string res = _service.DeleteAllMessage(MessageType.Call);
                    if (!string.IsNullOrEmpty(res))
                    {
                        HttpBaseHelper.Instance.ShowMessage("清除呼叫消息发生异常:" + res);
                    }
                    // Published and followed by a reload even when the service returned an error.
                    _eventAggregator.GetEvent<LorveZo.Tool.MefTool.MessageNotifyEvent>().Publish(true);
                    LoadDatas();
                }
            }
           ));
        }
        /// <summary>
        /// 显示信息Command
        /// </summary>
        public ICommand ShowMsgCommand { get; set; }
        /// <summary>
        /// 标记信息Command
        /// </summary>
        public ICommand MarkMsgCommand { get; set; }

        /// <summary>
        ///删除所有消息Command
        /// </summary>
        public ICommand DeleteAllMsgCommand { get; set; }

        /// <summary>
        /// 消息集合
        /// </summary>
        public ObservableCollection<MessageBody> MessageItems
        {
            get { return _messageItems; }
            set
            {
                if (_messageItems != value)
                {
                    _messageItems = value;
                    RaisePropertyChangedEvent("MessageItems");
                }
            }
        }
        private string _type = "all";
        private int _pageIndex = 1;
        private Paging _paging;
        /// <summary>
        /// 分页信息
        /// </summary>
        public Paging Paging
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
        private void SetQueryCondition(object param)
        {
            // The parameter must be non-null, and ToLower makes matching case-insensitive: "Next"
            // moves one page forward, "prev" one page back, and any other value such as "all"
            // resets to page 1 and becomes the type filter.
            var vparam = param.ToString().ToLower();
            if (vparam.Equals("next"))//下一页
            {
                _pageIndex++;
            }
            else if (vparam.Equals("prev"))
            {
                _pageIndex--;
            }
            else
            {
                _pageIndex = 1;
                _type = vparam;
            }
        }
        private void ShowMessage(object param)
        {
            SetQueryCondition(param);
            LoadDatas();
        }
        private void MarkMessage(object obj)
        {
            if (obj == null) return;
            var type = obj.ToString();
            // With "all", the ids of items whose IsMarked is set are joined, so marked items 3 and
            // 7 give "[3,7]" and no marked items give "[]"; any other value is wrapped as it
            // stands, so "5" gives "[5]".
            var ids = string.Format("[{0}]", type.Equals("all") ? string.Join(",", (from s in MessageItems where s.IsMarked select s.Id)) : type);
            string errmsg;
            var result = _service.MarkMessage(ids, out errmsg);
            // Shows the service's error text on failure, otherwise a success notice.
            HttpBaseHelper.Instance.ShowMessage(!result ? errmsg : "标记成功", "提示");
            LoadDatas();
            _eventAggregator.GetEvent<LorveZo.Tool.MefTool.MessageNotifyEvent>().Publish(true);
        }
        private void LoadDatas()
        {
            // The list is emptied at once, before the query runs, so old rows vanish even if the
            // new load later returns nothing.
            _messageItems.Clear();
            var version = ++_loadVersion;
            // The lambda reads _pageIndex and _type when it runs on the worker thread, not when
            // LoadDatas is called.
            var func = new Func<CallMessageModelDTO>(() => _service.GetMessageList(_pageIndex, _type));//封装Service调用
            func.BeginInvoke(res =>
            {
                var result = func.EndInvoke(res);
                // A null result or null Data ends the load without changing the visibility flags.
                if (result == null||result.Data==null) return;
                // Discards this load if a newer LoadDatas started while the service call was
                // running.
                if (version != _loadVersion) return;
                if (!result.Result)
                {
                    HttpBaseHelper.Instance.ShowMessage("查询出错：" + result.Msg, "提示");
                }
                else
                {
                    foreach (var item in result.Data.List)
                    {
                        // Each item is added on the UI thread, and the version is checked again
                        // for every item because a newer load can start between adds.
                        Application.Current.Dispatcher.Invoke(new Action<MessageBody>((msg) => { if (version == _loadVersion) _messageItems.Add(msg); }), item);
                    }
                    // An empty page hides the list and shows the tip; any rows show the list.
                    if (result.Data.List.Count==0)
                    {
                        ShowData = Visibility.Collapsed;
                        ShowTip = Visibility.Visible;
                    }
                    else
                    {
                        ShowData = Visibility.Visible;
                        ShowTip = Visibility.Collapsed;
                    }
                    Paging = result.Data.Paging;
                }
            }, null);
        }
        private Visibility _showData;
        public Visibility ShowData
        {
            get
            {
                return _showData; 
            }
            set
            {
                if (_showData != value)
                {
                    _showData = value;
                    RaisePropertyChangedEvent("ShowData");
                }
            }
        }
        private Visibility _showTip;
        public Visibility ShowTip
        {
            get
            {
                return _showTip;
            }
            set
            {
                if (_showTip != value)
                {
                    _showTip = value;
                    RaisePropertyChangedEvent("ShowTip");
                }
            }
        }
    }
}
