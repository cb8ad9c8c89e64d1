/*
 * Backs the system message list. Filters for type, read state and dates are passed to
 * SystemMessageService, and the result is cached and shown twenty per page in MessageItems.
 * LoadDatas runs a fresh query, recomputes TotalPage and returns to page 1, while paging only
 * re-slices the cache. Viewing an unread message or deleting all messages writes through the
 * service, publishes an event through the aggregator and reloads the list. The constructor's
 * InitData must run before LoadDatas, which calls Contains on MessageState.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using WpfClient.Moudlues.Message.View;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.ViewTool;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.SqlServiceHelper.Model;
using System.Collections.ObjectModel;
using LorveZo.WpfClient.Transport.ClientService;

namespace WpfClient.Moudlues.Message.ViewModel
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SystemMessageViewModel : ScViewModelBase
    {
        /// <summary>
        /// Last query result, which GetDataByPage sorts and slices; it is null before the first
        /// load and after the service returns null.
        /// </summary>
        private List<SystemMessageBody> _cacheSystemMessageBody;
        private IEventAggregator _eventAggregator;
        private ObservableCollection<SystemMessageBody> _messageItems;
        private string _MessageState;
        private SystemMessageType _MessageType;
        public int _CurrentPage;
        public int _TotalPage;
        const int PageSize = 20;

        [ImportingConstructor]
        public SystemMessageViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.serviceLocator = serviceLocator;
            _eventAggregator = eventAggregator;

            InitData();
            InitCommand();
        }

        private void InitCommand()
        {
            SearchCommand = new RelayCommand(OnSearchCommand);
            MsgPageCommand = new RelayCommand(OnMsgPageCommand);
            ShowMsgCommand = new RelayCommand(OnShowMsgCommand);
            DeleteAllMsgCommand = new RelayCommand(OnDeleteAllMsgCommand);
        }

        private void InitData()
        {
            // LoadDatas sends an empty type name for Id 0 and sends the entry's Name for any
            // higher Id.
            SystemMessageTypeList = new ObservableCollection<SystemMessageType>()
            {
                new SystemMessageType(){ Id = 0,Name = "不限"},
                new SystemMessageType(){ Id = 1,Name = "培训通知"},
                new SystemMessageType(){ Id = 2,Name = "升级通告"},
                new SystemMessageType(){ Id = 3,Name = "其它"}
            };

            MessageType = SystemMessageTypeList.FirstOrDefault();
            MessageState = "不限";
        }

        public ObservableCollection<SystemMessageType> SystemMessageTypeList { get; set; }

        public ObservableCollection<SystemMessageBody> MessageItems
        {
            get { return _messageItems; }
            set
            {
                // Only a new instance raises the change notification; GetDataByPage refills the
                // existing collection in place.
                if (_messageItems != value)
                {
                    _messageItems = value;
                    RaisePropertyChangedEvent("MessageItems");
                }
            }
        }

        public string MessageState
        {
            get { return _MessageState; }
            set
            {
                _MessageState = value;
                RaisePropertyChangedEvent("MessageState");

            }
        }

        public SystemMessageType MessageType
        {
            get { return _MessageType; }
            set
            {
                _MessageType = value;
                RaisePropertyChangedEvent("MessageType");

            }
        }




        public int CurrentPage
        {
            get { return _CurrentPage; }
            set
            {
                _CurrentPage = value;
                RaisePropertyChangedEvent("CurrentPage");
            }
        }

        public int TotalPage
        {
            get { return _TotalPage; }
            set
            {
                _TotalPage = value;
                RaisePropertyChangedEvent("TotalPage");
            }
        }

        public DateTime? Start { get; set; }

        public DateTime? End { get; set; }

        public ICommand SearchCommand { get; set; }
        public ICommand MsgPageCommand { get; set; }
        public ICommand ShowMsgCommand { get; set; }
        public ICommand DeleteAllMsgCommand { get; set; }
        /// <summary>
        ///  清除所有系统消息
        /// </summary>
        private void OnDeleteAllMsgCommand()
        {
            // Queued asynchronously on the UI dispatcher at Send priority, so the confirmation box
            // and the reload both run on the UI thread.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send,
                (Action)(() =>
                {
                    if (new MessageBoxService().Show("确定清除所有系统消息吗？清除后无法恢复！", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        // A negative result only shows an error message; a result of zero or more
                        // publishes MessageNotifyEvent with true and then reloads the list.
                        int retdelID = SystemMessageService.DeleteAllMessage();
                        //操作错误
                        if (retdelID < 0)
                        {
                            //显示错误提示
                            HttpBaseHelper.Instance.ShowMessage("清除系统消息发生发生错误。", "");
                        }
                        else
                        {
                            _eventAggregator.GetEvent<MessageNotifyEvent>().Publish(true);
                            LoadDatas();
                        }
                    }
                }));
        }

        private void OnSearchCommand()
        {
            LoadDatas();
        }

        private void OnShowMsgCommand(object param)
        {
            var _mesg = param as SystemMessageBody;

            if (_mesg == null) return;

            var win = serviceLocator.GetInstance<SystemMessageDetial>();

            if (win != null)
            {
                // Only unread messages are written back through the service and announced with
                // MsgCenterNotifyEvent, and this happens before the modal dialog opens.
                if (!_mesg.IsReply)
                {
                    SystemMessageService.UpdateSystemMessage(_mesg);
                    _eventAggregator.GetEvent<MsgCenterNotifyEvent>().Publish(true);
                }

                win.DataContext = _mesg;
                win.ShowDialog();

                // IsReply is checked again on the same object after ShowDialog returns, and that
                // check decides whether the list is queried again.
                if (!_mesg.IsReply)
                {
                    LoadDatas();
                }
            }
        }

        /// <summary>
        /// Any parameter other than "prev" moves forward. On page 2 of 3, prev goes to page 1 and
        /// next goes to page 3, while prev on page 1 or next on the last page does nothing.
        /// </summary>
        private void OnMsgPageCommand(object param)
        {
            if (param.ToString() == "prev")
            {
                if (CurrentPage > 1)
                {
                    CurrentPage--;
                    GetDataByPage();
                }
            }
            else
            {
                if (CurrentPage < TotalPage && TotalPage > 0)
                {
                    CurrentPage++;
                    GetDataByPage();
                }
            }
        }


        public void LoadDatas()
        {
            var dicType = "";
            if (MessageType != null && MessageType.Id > 0)
            {
                dicType = MessageType.Name;
            }

            // IsReply stays -1 unless the state text holds a read marker: "已读" gives 1 and "未读"
            // gives 0, and the second check wins if both appear.
            int IsReply = -1;
            if (MessageState.Contains("已读"))
            {
                IsReply = 1;
            }

            if (MessageState.Contains("未读"))
            {
                IsReply = 0;
            }

            // A null result leaves the page counts unchanged, but the cache is now null, so
            // GetDataByPage shows an empty list.
            _cacheSystemMessageBody = SystemMessageService.GetMessageList(dicType, Start, End, IsReply);
            if (_cacheSystemMessageBody != null)
            {
                var totalsize = _cacheSystemMessageBody.Count;
                // Ceiling division: 45 items give 45 / 20 = 2, plus 1 for the remainder, so 3
                // pages; 40 items give exactly 2.
                if (totalsize % PageSize == 0)
                {
                    TotalPage = totalsize / PageSize;
                }
                else
                {
                    TotalPage = totalsize / PageSize + 1;
                }


                // An empty result still counts as one page, so next does nothing because
                // CurrentPage equals TotalPage.
                if (TotalPage == 0)
                {
                    TotalPage = 1;
                }

                CurrentPage = 1;
            }

            GetDataByPage();
        }

        private void GetDataByPage()
        {
            // The collection is created once and then cleared and refilled, so later pages reuse
            // the same instance.
            if (MessageItems == null)
            {
                MessageItems = new ObservableCollection<SystemMessageBody>();
            }
            else
            {
                MessageItems.Clear();
            }

            if (_cacheSystemMessageBody != null)
            {
                // IsReply false sorts before true, so unread messages come first, with the newest
                // SendTime first within each group.
                var bList = _cacheSystemMessageBody.OrderBy(p => p.IsReply).ThenByDescending(p => p.SendTime);
                // Page N skips 20 × (N − 1) items: page 3 of 45 items skips 40 and takes the last
                // 5.
                foreach (var item in bList.Skip(PageSize * (CurrentPage - 1)).Take(PageSize))
                {
                    MessageItems.Add(item);
                }
            }
        }
    }
}
