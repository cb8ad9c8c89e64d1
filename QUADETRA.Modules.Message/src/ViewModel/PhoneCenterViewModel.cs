/*
 * Backs a paged list of incoming phone records and uses the same load pattern: commands change the
 * shared _type and _pageIndex, and LoadDatas queries on a worker thread, with _loadVersion
 * discarding results from superseded loads. Three navigation commands turn a clicked record into
 * WpfClientMessageEvent messages that carry its member id, or its mobile and name, to other views.
 * A null or empty result and a failed result both show the empty tip, and only a successful load
 * updates Paging and the reservation button. Clearing asks for confirmation, deletes the Mobile
 * message type, publishes MessageNotifyEvent with true and reloads.
 */
using Microsoft.Expression.Interactivity.Core;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using WpfClient.Moudlues.Message.Model;
using LorveZo.DataTransportObject.PagingModel;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.ViewTool;
using LorveZo.WpfClient.Transport.ClientService;

namespace WpfClient.Moudlues.Message.ViewModel
{
    /// <summary>
    /// 来电中心
    /// </summary>
    [Export]
    //UI按需创建
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class PhoneCenterViewModel : ScViewModelBase
    {
        /// <summary>
        /// 获取最近呼叫信息
        /// </summary>
        public ICommand ShowPhoneRecordsCommand { get; set; }
        /// <summary>
        /// 跳转到会员详细信息界面
        /// </summary>
        public ICommand NavigateToMemberCommand { get; set; }
        /// <summary>
        /// 跳转到预定
        /// </summary>
        public ICommand NavigateToReservationCommand { get; set; }
        /// <summary>
        /// 跳转到外卖
        /// </summary>
        public ICommand NavigateToTakeoutCommand { get; set; }
        /// <summary>
        /// 清除消息
        /// </summary>
        public ICommand DeleteAllMsgCommand { get; set; }
        private readonly IEventAggregator _eventAggregator;
        private ObservableCollection<PhoneRecords> _phoneRecords;
        /// <summary>
        /// Raised by every LoadDatas call; callbacks carrying an older captured version drop their
        /// results.
        /// </summary>
        private int _loadVersion;
        private PagingDTO _paging;
        #region service
        private readonly MessageService _service = new MessageService();
        #endregion

        /// <summary>
        /// 最近来电
        /// </summary>
        public ObservableCollection<PhoneRecords> PhoneRecords
        {
            get { return _phoneRecords; }
            set
            {
                if (_phoneRecords != value)
                {
                    _phoneRecords = value;
                    RaisePropertyChangedEvent("PhoneRecords");
                }
            }
        }

        private Visibility showBtnReserve;
        #region 
        /// <summary>
        /// 预定按钮
        /// </summary>
        public Visibility ShowBtnReserve
        {
            get { return showBtnReserve; }
            // Unlike the other properties, this one raises change notification on every
            // assignment, even when the value is unchanged.
            set { showBtnReserve = value; RaisePropertyChangedEvent("ShowBtnReserve"); }
        }
        #endregion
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
        /// <summary>
        /// Query defaults: the "missed" type on page 1.
        /// </summary>
        private string _type = "missed";
        private int _pageIndex = 1;

        /// <summary>
        /// 来电中心
        /// </summary>
        /// <param name="eventAggregator"></param>
        /// <param name="serviceLocator"></param>
        [ImportingConstructor]
        public PhoneCenterViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            _eventAggregator = eventAggregator;
            // Gives bindings a non-null Paging until a successful load replaces it.
            _paging = new PagingDTO();

            ShowData = Visibility.Visible;
            ShowTip = Visibility.Collapsed;
            _phoneRecords = new ObservableCollection<PhoneRecords>();
            ShowPhoneRecordsCommand = new ActionCommand(ShowPhoneRecords);
            NavigateToMemberCommand = new ActionCommand(NavigateToMember);
            NavigateToReservationCommand = new ActionCommand(NavigateToReservation);
            NavigateToTakeoutCommand = new ActionCommand(NavigateToTakeout);
            DeleteAllMsgCommand = new ActionCommand(DeleteAllMsg);
            // First load requests page 1 of the "missed" records.
            LoadDatas();
        }
        /// <summary>
        /// 清空消息
        /// </summary>
        private void DeleteAllMsg()
        {
            // Queued on the UI dispatcher at Send priority, so the dialog and the reload start on
            // the UI thread.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
            {
                if (new MessageBoxService().Show("确定清除所有来电消息吗？清除后无法恢复！", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // A non-empty return string is treated as the error text; it is shown, yet the
                    // notification and the reload still follow.
                    string res = _service.DeleteAllMessage(MessageType.Mobile);
                    if (!string.IsNullOrEmpty(res))
                    {
                        HttpBaseHelper.Instance.ShowMessage("清除来电消息发生异常:" + res);
                    }
                    _eventAggregator.GetEvent<LorveZo.Tool.MefTool.MessageNotifyEvent>().Publish(true);
                    LoadDatas();
                }
            }
           ));
        }
        private void SetQueryCondition(object param)
        {
            // The parameter must be non-null: "next" and "prev" move one page in either direction,
            // and any other value resets to page 1 and becomes the record type.
            var vparam = param.ToString().ToLower();
            if (vparam.Equals("next"))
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
        private void ShowPhoneRecords(object param)
        {
            SetQueryCondition(param);
            LoadDatas();
        }

        private void NavigateToMember(object obj)
        {
            var phoneRecords = obj as PhoneRecords;
            var wpfClientEvent = _eventAggregator.GetEvent<WpfClientMessageEvent>();
            var messageEvent = new WpfClientMessageEventArg("ShowMemberWebView");
            // Non-members send an empty member id, and the type is fixed to "member".
            messageEvent.MessageData.MemberId = phoneRecords.IsMember ? phoneRecords.MemberId : "";
            messageEvent.MessageData.Type = "member";
            wpfClientEvent.Publish(messageEvent);
        }

        private void NavigateToReservation(object obj)
        {
            var phoneRecords = obj as PhoneRecords;
            if (null == phoneRecords) return;
            // A data-less "HallView2PreMessage" is published first, then "IncomingCallPreMessage"
            // with the caller's mobile and name, in that order.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("HallView2PreMessage"));
            var wpfClientEvent = _eventAggregator.GetEvent<WpfClientMessageEvent>();
            var messageEvent = new WpfClientMessageEventArg("IncomingCallPreMessage");//来电接收消息
            messageEvent.MessageData.Mobile = phoneRecords.Mobile;
            messageEvent.MessageData.Name = phoneRecords.MemberName;
            wpfClientEvent.Publish(messageEvent);
        }

        private void NavigateToTakeout(object obj)
        {
            var phoneRecords = obj as PhoneRecords;
            if (null == phoneRecords) return;
            // When the takeout view is not ready, the mobile is also stored in
            // SystemValue.IncomeCallTempSave besides being sent in the event below.
            if (!SystemValue.IsTaeoutViewEventReady)//如果收银端外卖界面没有打开(关闭状态)
            {
                SystemValue.IncomeCallTempSave = phoneRecords.Mobile;
            }
            var wpfClientEvent = _eventAggregator.GetEvent<WpfClientMessageEvent>();
            var messageEvent = new WpfClientMessageEventArg("IncomingCallTakeOut");//来电接收消息
            messageEvent.MessageData.Mobile = phoneRecords.Mobile;
            messageEvent.MessageData.Name = phoneRecords.MemberName;
            wpfClientEvent.Publish(messageEvent);

            // After the caller data goes out, a second message asks for the takeout view with an
            // empty order id.
            var wpfClientEvent2 = _eventAggregator.GetEvent<WpfClientMessageEvent>();
            var messageEvent2 = new WpfClientMessageEventArg("ShowTakeOutView");
            messageEvent2.MessageData.order_id = "";//需要显示的单号
            wpfClientEvent2.Publish(messageEvent2);
        }


        private void LoadDatas()
        {
            _phoneRecords.Clear();
            var version = ++_loadVersion;
            // The lambda reads _type and _pageIndex when it runs on the worker thread.
            var func = new Func<PhoneCenterModel>(() => _service.GetPhoneRecords(_type, _pageIndex));//封装Service调用
            func.BeginInvoke(res =>
            {
                var result = func.EndInvoke(res);
                // The stale-load check comes before any result check, so a superseded load changes
                // neither the list nor the visibility flags.
                if (version != _loadVersion) return;
                // Null data and an empty list are checked before the Result flag, so a failed call
                // that returns no rows shows only the tip and no error message.
                if (null == result || null == result.Data || null == result.Data.List || !result.Data.List.Any())
                {
                    ShowData = Visibility.Collapsed;
                    ShowTip = Visibility.Visible;
                }
                else if (!result.Result)
                {
                    ShowData = Visibility.Collapsed;
                    ShowTip = Visibility.Visible;
                    HttpBaseHelper.Instance.ShowMessage("服务端返回错误：" + result.Msg, "提示");
                }
                else
                {
                    foreach (var item in result.Data.List)
                    {
                        // Each record is added on the UI thread, and the version is rechecked per
                        // item because a newer load may begin between adds.
                        Application.Current.Dispatcher.Invoke(new Action<PhoneRecords>((msg) => { if (version == _loadVersion) _phoneRecords.Add(msg); }), item);
                    }
                    if (result.Data.List.Count == 0)
                    {
                        ShowData = Visibility.Collapsed;
                        ShowTip = Visibility.Visible;
                    }
                    else
                    {
                        ShowData = Visibility.Visible;
                        ShowTip = Visibility.Collapsed;
                    }
                    // Paging is replaced only on a successful, non-empty load, so failed or empty
                    // loads keep the previous paging values.
                    Paging = result.Data.Paging;
                    // The reservation button is shown only for hall users and is refreshed only
                    // after a successful load.
                    ShowBtnReserve = SystemValue.IsHallUser ? Visibility.Visible : Visibility.Collapsed;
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
