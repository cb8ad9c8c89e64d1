/*
 * Backs a WPF screen that lists takeaway orders one page at a time. Each page is filtered by a
 * state tab and by the platform mode set on OrderManagementMainViewModel: ElemeChecked,
 * MeidaChecked, BaiduChecked, or none. Its commands accept, reject, print, deliver and check out
 * orders. Loading goes through GetWaitAuditDatas, which turns the state into active codes, fetches
 * through TakeawayService and queues SetRespondTakeAwayOrderDTOViewModel on the dispatcher to
 * annotate rows and map them into RespondTakeAwayOrderDTOViewModel. The int_PageIndex field holds
 * the current tab and is read by paging, refresh, detail-window and event handlers. Platform
 * accept and cancel, delivery changes and FengNiao distribution run on background threads that
 * clear IsSaving when done, and a platform accept also prints a kitchen ticket and checks the
 * order out locally under _lock.
 */
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using WpfClient.Modules.CommonWindow.ViewModel;
using WpfClient.Modules.HallModule.DataService;
using WpfClient.Moudlues.OrderManagement.Model;
using WpfClient.Moudlues.OrderManagement.Service;
using WpfClient.Moudlues.OrderManagement.View;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.DataTransportObject.PagingModel;
using LorveZo.DataTransportObject.Print;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Helpers;
using LorveZo.SqlServiceHelper;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.Tool.ViewTool;
using LorveZo.WpfClient.Business;
using LorveZo.WpfClient.Transport.ClientService;
using MiviDor.PrintHelper;
using JsonConvertTool = LorveZo.Tool.JsonConvertTool;
using Order = LorveZo.DataTransportObject.Print.Order;
using SnacksDto = LorveZo.DataTransportObject.OrderManagementModel.SnacksDto;

namespace WpfClient.Moudlues.OrderManagement.ViewModel
{
    /// <summary>
    /// MEF creates a new instance for each import because of the NonShared policy, so each instance
    /// holds its own event subscriptions and its own list state.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class TakAwayOrderViewModel : ScViewModelBase
    {

        /// <summary>
        /// Prism aggregator received by the importing constructor. It is used to subscribe to
        /// refresh and status events and to publish print, notification and checkout-screen events.
        /// </summary>
        IEventAggregator eventAggregator = null;

        public OrderInformationViewModel OrderInformationViewModel { get; set; }

        public RespondTakeAwayOrderDTOViewModel RespondTakeAwayOrderDTOViewModel { get; set; }

        public TakeAwayOrderInfoByInProgressWinViewModel TakeAwayOrderInfoByInProgressWinViewModel { get; set; }

        /// <summary>
        /// Custom pay-type ids, looked up by name the first time CheckoutThirdpartOrder needs them.
        /// A stored 0 causes a new lookup on the next call. A negative result is kept, so it blocks
        /// checkout on every later call without asking again.
        /// </summary>
        private int elemePayTypeId = 0;
        private int meituanPayTypeId = 0;

        /// <summary>
        /// Platform filter that GetWaitAuditDatas last sent ("ele", "meituan", "baidu" or empty).
        /// SetRespondTakeAwayOrderDTOViewModel reads it to set ShowThirdPartState.
        /// </summary>
        string orderFrom = "";

        /// <summary>
        /// Page size sent with every list request and used to work out the page count text, for
        /// example 45 orders give Math.Ceiling(45 / 20.0) = 3 pages.
        /// </summary>
        private const int int_PageCount = 20;

        /// <summary>
        /// Current tab index, cast to TakeAwayOrderState for reloads. It is written by PageIndex
        /// and by GetWaitAuditDatas for the 待审核 (0) and 进行中 (1) states, and handlers compare it
        /// against 0 to 4.
        /// </summary>
        private int int_PageIndex = 0;

        /// <summary>
        /// Setting PageIndex switches tabs. It turns off condition search, which also clears the
        /// dates and keyword, and then reloads page 1 of the new state without any filters.
        /// </summary>
        public int PageIndex
        {
            get
            {
                return int_PageIndex;
            }
            set
            {
                int_PageIndex = value;
                ConditionSearchChecked = false;
                RaisePropertyChangedEvent("PageIndex");
                // Enum.IsDefined guards the cast. A value with no matching TakeAwayOrderState
                // member only updates the stored index and triggers no request.
                if ((Enum.IsDefined(typeof(TakeAwayOrderState), value)))
                {
                    GetWaitAuditDatas((TakeAwayOrderState)int_PageIndex, 1, "", "", "");
                }
            }
        }

        public ICommand FengniaoLogsCommand { get; set; }

        public ICommand DataGridItemCheckoutCommand { get; set; }

        public ICommand DataGridItemInformationCommand { get; set; }

        public ICommand StartDeliverCommand { get; set; }

        public ICommand CompleteDeliverCommand { get; set; }

        public ICommand OpenPlatformReceiveCommand { get; set; }

        public ICommand OpenPlatformCancelCommand { get; set; }

        /// <summary>
        /// Type1 to Type5 select tabs 0 to 4 through PageIndex. Type3 first has to pass a privilege
        /// check.
        /// </summary>
        public ICommand Type1Command { get; set; }

        public ICommand Type2Command { get; set; }

        public ICommand Type3Command { get; set; }

        public ICommand Type4Command { get; set; }

        public ICommand Type5Command { get; set; }

        public ICommand UpPageCommand { get; set; }

        public ICommand NextPageCommand { get; set; }

        public ICommand PassSelectedCommand { get; set; }

        public ICommand PrintCommand { get; set; }

        public ICommand RejectSelectedCommand { get; set; }

        public ICommand SearchCommand { get; set; }

        /// <summary>
        /// Lock that serialises LocalizeThirdOrderAndCheckout across the background threads started
        /// by platform accepts, so two accepted orders are never localised and checked out at the
        /// same moment.
        /// </summary>
        object _lock = new object();

        bool _isSaving = false;

        /// <summary>
        /// Busy flag shown together with WaitMessage. It is set to true before a background
        /// operation starts and reset when the operation ends. The setter raises the change
        /// notification itself before calling SetProperty.
        /// </summary>
        public bool IsSaving
        {
            get { return _isSaving; }
            set
            {
                RaisePropertyChangedEvent("IsSaving");
                SetProperty(ref _isSaving, value, "IsSaving");
            }
        }

        string _waitMessage;
        /// <summary>
        /// Text shown while IsSaving is true. Each background operation assigns it just before
        /// setting IsSaving.
        /// </summary>
        public string WaitMessage
        {
            get { return _waitMessage; }
            set
            {
                _waitMessage = value;
                RaisePropertyChangedEvent("WaitMessage");
            }
        }
        //获取待审核外卖
        /// <summary>
        /// 带审核页面初始化
        /// </summary>
        [ImportingConstructor]
        public TakAwayOrderViewModel(IEventAggregator _eventAggregator, IServiceLocator serviceLocator)
            : base()
        {
            this.eventAggregator = _eventAggregator;
            // Kept so that OpenFengniaoLogsCommand can resolve FengniaoLogWin on demand.
            this.serviceLocator = serviceLocator;

            // Detail window used for tabs 0, 2 and 3. Its Evt_Refresh reloads page 1 of the
            // current tab.
            OrderInformationViewModel = new OrderInformationViewModel(eventAggregator)
            {
                WindowUri = new Uri("QUADETRA.Modules.OrderManagement;component/View/OrderInformationWin.xaml",
                    UriKind.RelativeOrAbsolute)
            };
            OrderInformationViewModel.Evt_Refresh += OrderInformationViewModel_Evt_Refresh;

            // Detail window used for tabs 1 and 4, which also receives the server order id. It
            // shares the same refresh handler.
            TakeAwayOrderInfoByInProgressWinViewModel = new TakeAwayOrderInfoByInProgressWinViewModel(eventAggregator)
            {
                WindowUri = new Uri("QUADETRA.Modules.OrderManagement;component/View/TakeAwayOrderInfoByInProgressWin.xaml",
                   UriKind.RelativeOrAbsolute)
            };
            TakeAwayOrderInfoByInProgressWinViewModel.Evt_Refresh += OrderInformationViewModel_Evt_Refresh;

            // Holds the bound rows, paging data and search fields. Each load maps new data into
            // this same instance instead of replacing it.
            this.RespondTakeAwayOrderDTOViewModel = new RespondTakeAwayOrderDTOViewModel();
            // Handlers that take a row parameter cast it to TakeAwayCOrderDTOViewModel. The
            // checkout handler only calls ToString on its parameter to get the order id.
            DataGridItemCheckoutCommand = new RelayCommand(CheckoutThirdpartOrder);
            DataGridItemInformationCommand = new RelayCommand(OpenInformation);
            StartDeliverCommand = new RelayCommand(DoStartDeliverCommand);
            CompleteDeliverCommand = new RelayCommand(DoCompleteDeliverCommand);
            FengniaoLogsCommand = new RelayCommand(OpenFengniaoLogsCommand);
            OpenPlatformReceiveCommand = new RelayCommand(ReceiveOpenPlatformOrder);
            OpenPlatformCancelCommand = new RelayCommand(CancelOpenPlatformOrder);
            UpPageCommand = new RelayCommand(DoUpPageCommand);
            NextPageCommand = new RelayCommand(DoNextPageCommand);
            Type1Command = new RelayCommand(DoType1Command);
            Type2Command = new RelayCommand(DoType2Command);
            Type3Command = new RelayCommand(DoType3Command);
            Type4Command = new RelayCommand(DoType4Command);
            Type5Command = new RelayCommand(DoType5Command);
            PassSelectedCommand = new RelayCommand(DoPassSelectedCommand);
            RejectSelectedCommand = new RelayCommand(DoRejectSelectedCommand);
            SearchCommand = new RelayCommand(DoSearchCommand);
            PrintCommand = new RelayCommand(DoPrintCommand);

            // The audit setting is fetched once and cached in SystemValue, so later instances
            // reuse the cached value.
            if (!SystemValue.TakeawayNeedCheck.HasValue)
            {
                SystemValue.TakeawayNeedCheck = UserService.GetTakeawayAudit();
            }

            // The screen opens on 待审核 when the setting is still unknown after the fetch or is
            // true. Only an explicit false opens 进行中 instead.
            if (!SystemValue.TakeawayNeedCheck.HasValue || SystemValue.TakeawayNeedCheck.Value)
            {
                GetWaitAuditDatas(TakeAwayOrderState.待审核, 1, "", "", "");
            }
            else
            {
                GetWaitAuditDatas(TakeAwayOrderState.进行中, 1, "", "", "");
            }

            // The order of these calls matters: InitBaidu runs after InitEleme and can overwrite
            // ShowElemeRelated.
            InitEleme();
            InitMeida();
            InitBaidu();
            // Condition search is hidden whenever any platform mode is active and shown only in
            // the plain mode.
            ShowConditionSearch = OrderManagementMainViewModel.ElemeChecked || OrderManagementMainViewModel.MeidaChecked
                || OrderManagementMainViewModel.BaiduChecked ? Visibility.Collapsed : Visibility.Visible;
            ShowToDistribute = SystemValue.FengNiaoEnabled ? Visibility.Visible : Visibility.Collapsed;

            // A FengNiao list refresh reloads the current tab while keeping the current page. The
            // detail-window refresh goes back to page 1 instead.
            eventAggregator.GetEvent<FengNiaoRefreshOrderList>().Subscribe((model) =>
            {
                GetWaitAuditDatas((TakeAwayOrderState)int_PageIndex, RespondTakeAwayOrderDTOViewModel.PagingData.Page, "", "", "");
            });

            UpdateFengniaoDeliverStatus();

            // Clears the search panel, dates and keyword after the first load has already been
            // requested.
            ConditionSearchChecked = false;
        }

        /// <summary>
        /// Shows the Eleme-related controls in Eleme mode and subscribes to that platform's push
        /// refresh.
        /// </summary>
        private void InitEleme()
        {

            ShowElemeRelated = OrderManagementMainViewModel.ElemeChecked ? Visibility.Visible : Visibility.Collapsed;

            eventAggregator.GetEvent<RefreshElemeOrderList>().Subscribe((model) =>
            {
                // Pushed refreshes reload only tabs 0, 1 and 4 and keep the page number. Tabs 2
                // and 3 are left unchanged.
                if (OrderManagementMainViewModel.ElemeChecked && (int_PageIndex == 0 || int_PageIndex == 1 || int_PageIndex == 4))
                {
                    GetWaitAuditDatas((TakeAwayOrderState)int_PageIndex, RespondTakeAwayOrderDTOViewModel.PagingData.Page, "", "", "");
                }
            });
        }

        /// <summary>
        /// Same pattern as InitEleme, applied to the MeidaChecked mode and its refresh event.
        /// </summary>
        private void InitMeida()
        {

            ShowMeidaRelated = OrderManagementMainViewModel.MeidaChecked ? Visibility.Visible : Visibility.Collapsed;

            eventAggregator.GetEvent<RefreshMeituanOrderList>().Subscribe((model) =>
            {
                if (OrderManagementMainViewModel.MeidaChecked && (int_PageIndex == 0 || int_PageIndex == 1 || int_PageIndex == 4))
                {
                    GetWaitAuditDatas((TakeAwayOrderState)int_PageIndex, RespondTakeAwayOrderDTOViewModel.PagingData.Page, "", "", "");
                }
            });
        }

        private void InitBaidu()
        {

            // Baidu mode reuses the Eleme-related controls. When BaiduChecked is set it forces
            // them visible; otherwise it keeps the value InitEleme chose.
            ShowElemeRelated = OrderManagementMainViewModel.BaiduChecked ? Visibility.Visible : ShowElemeRelated;

            eventAggregator.GetEvent<RefreshBaiduOrderList>().Subscribe((model) =>
            {
                if (OrderManagementMainViewModel.BaiduChecked && (int_PageIndex == 0 || int_PageIndex == 1 || int_PageIndex == 4))
                {
                    GetWaitAuditDatas((TakeAwayOrderState)int_PageIndex, RespondTakeAwayOrderDTOViewModel.PagingData.Page, "", "", "");
                }
            });
        }

        /// <summary>
        /// Shared refresh for both detail windows and for the end of a batch reject. It reloads
        /// page 1 of the current tab only if the index names a defined state.
        /// </summary>
        private void OrderInformationViewModel_Evt_Refresh()
        {
            if ((Enum.IsDefined(typeof(TakeAwayOrderState), int_PageIndex)))
            {
                GetWaitAuditDatas((TakeAwayOrderState)int_PageIndex, 1, "", "", "");
            }
        }

        /// <summary>
        /// 整批打印
        /// </summary>
        private void DoPrintCommand()
        {
            // Collects the ids of checked rows into a comma list. For example, checked rows 12 and
            // 15 give "12,15," which is trimmed to "12,15" and sent as ids=[12,15].
            string ids = string.Empty;
            foreach (TakeAwayOrdersDTOViewModel tlist in RespondTakeAwayOrderDTOViewModel.OrderDatas)
            {
                if (tlist.IsChecked)
                {
                    ids = ids + tlist.COrder.ID + ",";
                }
            }

            if (ids == "")
            {
                HttpBaseHelper.Instance.ShowMessage("请选择要打印的订单数据", "消息提示");
            }
            else
            {
                ids = ids.TrimEnd(',');

                string param = "ids=[" + ids + "]";
                JObject jObj = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenTakeawayPrint, param);
                string msg = jObj["msg"].ToString();
                string re = jObj["result"].ToString();
                // Compares the text form of the result token. A JSON boolean true renders as
                // "True" through JToken.ToString, and any other value shows the server message.
                if (re.ToString() == "True")
                {
                    // On success, InvokePrintEvent is published with true before the confirmation
                    // message appears.
                    eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                    HttpBaseHelper.Instance.ShowMessage("批量打印成功", "提示");
                }
                else
                {
                    HttpBaseHelper.Instance.ShowMessage(msg, "提示");
                }
            }
        }

        #region 查询
        private void DoSearchCommand()
        {
            // Always starts at page 1. The filters GetWaitAuditDatas actually applies come from
            // StartDate, EndDate and KeyWord.
            GetWaitAuditDatas((TakeAwayOrderState)int_PageIndex, 1, RespondTakeAwayOrderDTOViewModel.StartTime, RespondTakeAwayOrderDTOViewModel.EntTime, RespondTakeAwayOrderDTOViewModel.SearchContent);
        }
        #endregion

        #region 批量操作
        /// <summary>
        /// 批量通过
        /// </summary>
        private void DoPassSelectedCommand()
        {
            // Accepts every checked row synchronously on the calling thread and removes each
            // accepted row from the bound list without reloading.
            IsShowWaiting = true;

            bool hasSelected = false;
            bool success = false;
            int count = 0;
            // Walks the list backwards so that RemoveAt(i) never shifts rows that are still to be
            // visited. For example, removing index 3 leaves indexes 0 to 2 where they were.
            for (int i = RespondTakeAwayOrderDTOViewModel.OrderDatas.Count - 1; i >= 0; i--)
            {
                var item = RespondTakeAwayOrderDTOViewModel.OrderDatas[i];
                if (item.IsChecked)
                {
                    hasSelected = true;

                    // Passing true lets AcceptOrder start a FengNiao distribution thread for each
                    // order that qualifies. success is overwritten on each checked row, so the
                    // summary below reflects the last row visited, which is the checked row with
                    // the lowest index.
                    success = AcceptOrder(item.COrder.ID, true, item.COrder.ServerCOrderId);

                    if (success)
                    {
                        try
                        {
                            // A failure during removal is shown to the user and does not stop the
                            // remaining rows.
                            RespondTakeAwayOrderDTOViewModel.OrderDatas.RemoveAt(i);
                            count++;
                        }
                        catch (Exception ex)
                        {
                            HttpBaseHelper.Instance.ShowMessage(ex.Message, "消息提示");
                        }
                    }
                }
            }

            IsShowWaiting = false;

            if (!hasSelected)
            {
                return;
            }

            // The summary step publishes the tab-0 notification and the print event, and shows the
            // success message, only when the last row visited was accepted.
            if (success)
            {
                if (int_PageIndex == 0)
                {
                    eventAggregator.GetEvent<OrderMgtMsgNotifyEvent>().Publish(true);
                }
                eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                HttpBaseHelper.Instance.ShowMessage("通过已选成功", "消息提示");
            }

            IsShowWaiting = false;

            if (hasSelected)
            {
                IsShowWaiting = false;
            }
        }

        /// <summary>
        /// 批量拒绝
        /// </summary>
        private void DoRejectSelectedCommand()
        {
            IsShowWaiting = true;

            // The cancel requests run on a task. Each checked row is cancelled with the reason
            // "批量操作", and each failure shows its own message.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                foreach (TakeAwayOrdersDTOViewModel model in this.RespondTakeAwayOrderDTOViewModel.OrderDatas)
                {
                    if (model.IsChecked)
                    {
                        CancelOrderByTakeAway(model.COrder.ID, "批量操作");
                    }
                }
            }).ContinueWith(task =>
            {
                // Task.IsCompleted is also true for a faulted task, so the message, the reload of
                // page 1 and the reset of IsShowWaiting follow any finish.
                if (task.IsCompleted)
                {
                    HttpBaseHelper.Instance.ShowMessage("拒绝已选成功", "消息提示");
                    OrderInformationViewModel_Evt_Refresh();
                }
                IsShowWaiting = false;

            });
        }
        #endregion

        #region 上一页 下一页
        private void DoUpPageCommand()
        {
            // Moves one page relative to PagingData.Page of the last mapped result, on the same
            // tab and with empty filters.
            GetWaitAuditDatas((TakeAwayOrderState)int_PageIndex, RespondTakeAwayOrderDTOViewModel.PagingData.Page - 1, "", "", "");
        }

        private void DoNextPageCommand()
        {
            GetWaitAuditDatas((TakeAwayOrderState)int_PageIndex, RespondTakeAwayOrderDTOViewModel.PagingData.Page + 1, "", "", "");
        }
        #endregion

        #region 查看各个状态的外卖订单

        private void DoType1Command()
        {
            // Assigning PageIndex triggers the reload. The other Type commands follow the same
            // pattern.
            PageIndex = 0;
        }

        private void DoType2Command()
        {
            PageIndex = 1;
        }

        //已完成
        private void DoType5Command()
        {
            PageIndex = 4;
        }

        private UserLoginViewModel _authViewModel;

        /// <summary>
        /// Exposes the authorization view model that UserPrivilege holds after the tab-2 privilege
        /// check, so the view can bind to it.
        /// </summary>
        public UserLoginViewModel AuthViewModel
        {
            get
            {
                return _authViewModel;
            }
            set
            {
                SetProperty(ref _authViewModel, value, "AuthViewModel");
            }
        }

        /// <summary>
        /// Tab 2 requires privilege "ywcddck" in group KaiXiaoFanYe. On success the tab switches to
        /// index 2; on failure the rows currently shown are cleared.
        /// </summary>
        private void DoType3Command()
        {
            Action successAction = new Action(() =>
            {
                PageIndex = 2;
            });
            Action failAction = new Action(() =>
            {
                RespondTakeAwayOrderDTOViewModel.OrderDatas.Clear();
            });
            UserPrivilege.ValidateAuth(PrivilegeGroup.KaiXiaoFanYe, "ywcddck", successAction, failAction);

            // Read after ValidateAuth so that it picks up the view model that call prepared.
            AuthViewModel = UserPrivilege.AuthViewModel;
        }

        private void DoType4Command()
        {
            PageIndex = 3;
        }
        #endregion

        /// <summary>
        /// 取消或拒绝接收订单
        /// </summary>
        private bool CancelOrderByTakeAway(string orderID, string cancelRsn = "批量操作")
        {
            // Sends the cancel request synchronously. It returns true when CheckJsonResult accepts
            // the response; otherwise it shows and logs the formatted error and returns false.
            var cancelOrderModel = new RequestTakeAwayOrderInfoCancelReasonDTO();
            cancelOrderModel.CancelReason = cancelRsn;
            cancelOrderModel.OrderID = orderID;

            string param = JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToString(cancelOrderModel);
            JObject jObj = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenOrderConsoleOnCancelTakeawayOrderClick, param);

            string msg = string.Empty;
            if (JsonConvertTool.SingleJsonConvertHelper.Instance.CheckJsonResult(jObj, out msg))
            {
                return true;
            }
            else
            {
                msg = string.Format("取消失败，错误原因：{0}", msg);
                HttpBaseHelper.Instance.ShowMessage(msg, "错误提示");
                SysLogsManager.Instance.AddError(msg, "");
                return false;
            }
        }

        /// <summary>
        /// 接收订单
        /// </summary>
        bool AcceptOrder(string orderID, bool checkFengniao = false, string serverOrderId = "")
        {
            // Asks the server to move the order to active code "2", one of the codes listed by the
            // 进行中 tab, with IsPrint set to 1.
            var requestOrderModel = new RequestOrderInformationDTO
            {
                ActiveArr = "2",
                ID = orderID,
                IsPrint = 1
            };

            string param = JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToString(requestOrderModel);
            JObject jObj = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenOrderConsoleOnChangeTakeawayActiveClick, param);

            string msg = string.Empty;
            if (JsonConvertTool.SingleJsonConvertHelper.Instance.CheckJsonResult(jObj, out msg))
            {
                // FengNiao distribution is attempted only when the caller asks for it, the feature
                // is enabled and a server order id exists. Even then it runs only when the order's
                // takeaway info has Item1 "mobile" or "small_program" and Item2 greater than 0.
                if (checkFengniao && SystemValue.FengNiaoEnabled && !string.IsNullOrEmpty(serverOrderId))
                {
                    // orderID must be a numeric local id here, because int.Parse throws on
                    // anything else.
                    var orderInfo = OrderService.GetTakeawayOrderInfo(int.Parse(orderID));
                    if (orderInfo != null && orderInfo.Item1 != null && (orderInfo.Item1 == "mobile" || orderInfo.Item1 == "small_program") && orderInfo.Item2 > 0)
                    {
                        WaitMessage = "正在申请蜂鸟配送";
                        IsSaving = true;
                        // Distribution runs on a background thread that receives a tuple of (local
                        // id, server id). IsSaving stays true until that thread resets it.
                        Thread th = new Thread(AddToFengniaoThread);
                        th.IsBackground = true;
                        System.Tuple<string, string> tup = new System.Tuple<string, string>(orderID, serverOrderId);
                        th.Start(tup);
                    }
                }

                // The print event is published for every successful accept, whether or not
                // distribution was started.
                eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                return true;
            }
            else
            {
                msg = string.Format("接受订单失败，错误原因：{0}", msg);
                HttpBaseHelper.Instance.ShowMessage(msg, "错误提示");
                SysLogsManager.Instance.AddError(msg, "");
                return false;
            }
        }

        /// <summary>
        /// 外卖接收订单、结账(下单商品直接变成一单多份)
        /// </summary>
        void LocalizeThirdOrderAndCheckout(string order_id)
        {
            // Processing order: accept the audited goods, read the local order and takeaway rows,
            // build the goods list, print the kitchen ticket, build the checkout parameters and
            // call TakeawayCheckout. It runs under _lock on a platform-accept thread, and that
            // thread catches and reports exceptions.
            OrderService.AcceptAuditGoods(order_id);

            int orderId = int.Parse(order_id);
            var order = OrderLogic.Instance.GetOrder(orderId);
            var orderInfo = new KcCOrderInfoDTO()
            {
                OrderId = order_id,
                CashierId = int.Parse(SystemValue.MasterId),
                Order_From = order.Order_from,
                OrderType = order.Order_type,
                SN = order.Sn.ToString(),
                TotalPrice = order.Total_price.ToString(),
                Vcode = order.Vcode.ToString(),
                GiveDiscount = order.Give_discount ?? 0,
                ServerId = order.Server_id.ToString(),
                Created = order.Created.ToString("yyyy-MM-dd HH:mm:ss"),
                ActionDiscount = order.Action_discount,
                DiscountPrice = order.Discount,
                RealPrice = (order.Real_price ?? 0) + "",
                FinalPrice = order.Final_price + "",
                Updated = order.Updated,
                StaffId = SystemValue.LoginAdminerId
            };

            var takeawayInfo = OrderLogic.Instance.GetTakeawayInfo(orderId);
            // Takeaway details copied here are attached to the kitchen ticket as TakeawayInfo.
            var takeaway = new TakeAwayOrderDTO
            {
                UserId = takeawayInfo.User_id,
                OnTime = takeawayInfo.Ontime.ToString("yyyy-MM-dd HH:mm:ss"),
                Created = takeawayInfo.Created.ToString("yyyy-MM-dd HH:mm:ss"),
                IsPay = takeawayInfo.Is_pay,
                ComeFrom = takeawayInfo.Come_from,
                PackagePrice = takeawayInfo.Takeaway_price,
                ActiveArr = takeawayInfo.Active_arr + "",
                DeliverPrice = takeawayInfo.Deliver_Price,
                DeliverType = takeawayInfo.Deliver_Type,
                Address = takeawayInfo.Address,
                Mark = takeawayInfo.Mark,
                Name = takeawayInfo.Contact_name,
                ContectPhone = takeawayInfo.Contact_phone,
                Earnest = takeawayInfo.Earnest,
                ThirdpartId = takeawayInfo.Thirdpart_id,
                ThirdpartSerial = takeawayInfo.Thirdpart_serial
            };

            RespondGetHistoryGoodDTO res = OrderLogic.Instance.GetKcOrderGoodInfoByOrderId(orderId, false);

            //生成一单商品
            List<OrderGoodDTO> goodsList = new List<OrderGoodDTO>();
            // The goods cache is loaded on demand. If it is still null, an empty list is used and
            // the null check below skips every line, so the ticket carries no goods.
            if (SystemValue.AllGoodsModels == null)
            {
                GoodsDataService.GetAllGoods(false);
            }
            var allGoods = SystemValue.AllGoodsModels == null ? new List<GoodsModel>() : (List<GoodsModel>)SystemValue.AllGoodsModels;
            foreach (var it in res.Goods)
            {
                // Lines are matched by id text. A line whose goods id is not in the cache is left
                // off the ticket.
                GoodsModel good = allGoods.FirstOrDefault(g => g.Id.ToString() == it.GoodId);
                if (good == null) continue;

                string kind = "";
                // An empty or "0" KindId means no kind. Any other value has its kind name appended
                // directly to the goods name.
                if (!string.IsNullOrEmpty(it.KindId) && it.KindId != "0")
                {
                    kind = GoodsDataService.GetKindName(int.Parse(it.GoodId), int.Parse(it.KindId));
                }

                ObservableCollection<OrderGoodDetailInfoDTO> tmpChooseGoodsDetail = new ObservableCollection<OrderGoodDetailInfoDTO>();
                // For goods that have components, each component is copied into an
                // OrderGoodDetailInfoDTO so the ticket line carries them.
                if (good.HasComponent)
                {
                    var details = SetChooserService.GetComponentGoods(good.Id);
                    if (details.Any())
                    {
                        details.ToList().ForEach(item => tmpChooseGoodsDetail.Add(new OrderGoodDetailInfoDTO()
                        {
                            CategoryID = item.CategoryID,
                            CategoryName = item.CategoryName,
                            Count = item.Count,
                            Id = item.Id,
                            InitCount = item.InitCount,
                            IsSelect = item.IsSelect,
                            KindsId = item.KindsId,
                            Name = item.Name,
                            RetailTotal = item.RetailTotal,
                            Unit = item.Unit,
                            UnitID = item.UnitID
                        }));
                    }
                }

                goodsList.Add(new OrderGoodDTO()
                {
                    Id = it.Id,
                    OrderId = orderId.ToString(),
                    GoodsId = it.GoodId,
                    Number = it.Number,
                    Price = it.Price,
                    KindsId = it.KindId,
                    IsGive = it.IsGive.ToString(),
                    Weight = it.Weight,
                    GoodsType = it.Goods_type,
                    Mark = it.Mark,
                    RetailPrice = decimal.Parse(it.Price),
                    RetailNumber = it.RetailNumber,
                    IsNotHistory = it.IsNotHistory,
                    CategoryId = it.CategoryId,
                    KitchenSort = it.KitchenSort,
                    Unit = it.Unit,
                    GoodsName = it.Name + kind,
                    CategoryName = it.CategoryName,
                    ChooseGoodsDetail = tmpChooseGoodsDetail,
                });

            }

            var printGoods = CommonServices.GetPrintOrderGoods(goodsList, orderInfo.OrderId, "window");
            printGoods.ForEach(it => it.IsNotHistory = true);//这些数据已清空，统一改为只打印默认厨显的信息
            // Kitchen ticket built with the Add action, fixed PayTypeEnum.WXPay and IsPrintKitchen
            // set to true. TotalPrice is parsed back from the text set above.
            var printOrder = new Order()
            {
                Action = PrintActionEnum.Add,
                CreateTime = orderInfo.Created,
                DeviceId = ConfigManager.Instance.Config.GUID,
                FinalPrice = order.Final_price,
                From = TakeawayService.GetThirdPartyOrderFrom(order.Order_from),
                Goods = printGoods,
                OrderId = orderInfo.OrderId,
                OrderType = OrderTypeEnum.Takeaway,
                PayType = PayTypeEnum.WXPay,
                SN = orderInfo.SN,
                Snack = null,
                StaffId = EmployeeService.GetStaffId(),
                StaffName = SystemValue.RealName,
                TotalPrice = decimal.Parse(orderInfo.TotalPrice),
                DiscountPrice = orderInfo.DiscountPrice,
                DiscountDetail = orderInfo.DiscountDetail,
                PrivilegeName = orderInfo.PrivilegeName,
                IsPrintKitchen = true,
                TakeawayInfo = takeaway,
            };
            PrintManager.Instance.OrderKitchenPrint(printOrder);

            RequestCheckOutSubmitDTO checkoutParameters = null;
            // The checkout parameters come from TakeawayService. RealPrice is then replaced with
            // the local Real_price, or 0 when that is null, and the checkout type is "custom".
            bool result = TakeawayService.CheckoutParameters(orderInfo.OrderId, order.Order_from, out checkoutParameters);
            checkoutParameters.RealPrice = (order.Real_price ?? 0) + "";

            TakeawayCheckout(checkoutParameters, "custom");
        }

        private void TakeawayCheckout(RequestCheckOutSubmitDTO requestCheckOutSubmitDTO, string checkType)
        {
            // Parses the order id and Invoice; an empty Invoice counts as 0.
            int orderId = int.Parse(requestCheckOutSubmitDTO.OrderId);
            decimal tipPrice = string.IsNullOrEmpty(requestCheckOutSubmitDTO.Invoice) ? 0 : decimal.Parse(requestCheckOutSubmitDTO.Invoice);

            string errorInfo = "";

            //计算与结账
            var checkoutReturn = GetCheckoutDiscounts(orderId, ref errorInfo, true);
            // A null result means the order, the merchant or the calculation failed. The reason is
            // in errorInfo and nothing is checked out.
            if (checkoutReturn == null)
            {
                HttpBaseHelper.Instance.ShowMessage("结账失败：" + errorInfo, "提示");
                return;
            }
            var checkoutTypes = new List<CheckoutTypeAmount>();
            // A single custom payment line covers the whole RealPrice, for example "58.5" gives
            // 58.5, with PayTypeId parsed from CustomPayId.
            checkoutTypes.Add(new CheckoutTypeAmount()
            {
                CheckName = requestCheckOutSubmitDTO.OrderFromDesc,
                CheckoutAmount = !string.IsNullOrEmpty(requestCheckOutSubmitDTO.RealPrice) ? double.Parse(requestCheckOutSubmitDTO.RealPrice) : 0,
                CheckType = "custom",
                PayTypeId = int.Parse(requestCheckOutSubmitDTO.CustomPayId)
            });
            CheckoutLocal(checkType, checkoutReturn, "", requestCheckOutSubmitDTO, checkoutTypes);
        }

        /// <summary>
        /// 本地结账
        /// </summary>
        void CheckoutLocal(string checkType, CalculateReturn checkoutReturn, string paymentVcode, RequestCheckOutSubmitDTO requestCheckOutSubmitDTO, List<CheckoutTypeAmount> checkoutTypes)
        {
            // Records a third-party checkout through CommonServices, syncs it, builds discount and
            // collection text, prints a checkout receipt and then syncs the operation log.
            PayTypeEnum payType = PayTypeEnum.WXPay;

            CheckoutDatas checkoutDatas = checkoutReturn.CheckoutDatas;
            SnacksDto snacksDto = null;
            TakeAwayOrderDTO takeAwayOrderDTO = null;

            var orderInfo = CommonServices.TakeawayThirdPartyCheckout(checkType, checkoutDatas, ref takeAwayOrderDTO, checkoutTypes);

            // A null result from TakeawayThirdPartyCheckout stops the process silently, with no
            // sync and no receipt.
            if (orderInfo == null)
            {
                return;
            }
            CommonServices.PhpOrderSync(orderInfo.OrderId);

            orderInfo.DiscountPrice = checkoutDatas.DiscountTotal;
            // Each discount component adds "label:amount " to the text, and the whole text is
            // wrapped in brackets. A rounding amount counts when non-zero, the others only when
            // greater than 0. For example, rounding 0.5 and member discount 3 give "[取舍金额:0.5
            // 会员优惠:3 ]".
            string discountDetail = orderInfo.RoundPrice != 0 ? string.Format("取舍金额:{0} ", orderInfo.RoundPrice) : "";
            discountDetail += orderInfo.GiveDiscount > 0 ? string.Format("赠送金额:{0} ", orderInfo.GiveDiscount) : "";
            discountDetail += checkoutDatas.ActivityRechargeDiscount > 0 ? string.Format("充值满减优惠:{0} ", checkoutDatas.ActivityRechargeDiscount) : "";
            discountDetail += checkoutDatas.MemberTotalDiscount > 0 ? string.Format("会员优惠:{0} ", checkoutDatas.MemberTotalDiscount) : "";
            discountDetail += checkoutDatas.WipeDiscount > 0 ? string.Format("抹零优惠:{0} ", checkoutDatas.WipeDiscount) : "";
            discountDetail += checkoutDatas.PrivilegeDiscount > 0 ? string.Format("权限折扣({0}折)优惠:{1} ", checkoutDatas.PrivilegePercent, checkoutDatas.PrivilegeDiscount) : "";
            discountDetail += checkoutDatas.CouponDiscount > 0 ? string.Format("代金券优惠:{0} ", checkoutDatas.CouponDiscount) : "";
            discountDetail += checkoutDatas.VoucherDiscount > 0 ? string.Format("优惠券优惠:{0} ", checkoutDatas.VoucherDiscount) : "";
            discountDetail += checkoutDatas.PointDiscount > 0 ? string.Format("积分抵现优惠:{0} ", checkoutDatas.PointDiscount) : "";

            orderInfo.DiscountDetail = discountDetail.Length > 0 ? string.Format("[{0}]", discountDetail) : "";

            List<OrderGoods> printGoods = new List<OrderGoods>();
            printGoods = CommonServices.GetPrintOrderGoods(checkoutReturn.OrderGoodsList, orderInfo.OrderId);
            string collectionDetail = string.Empty;
            // The cash-change wording is used only for a single cash line with positive change.
            // Otherwise each line becomes "name:amount", so one custom line of 58.5 gives
            // "[name:58.5]" after the trailing space is trimmed.
            if (checkoutTypes.Count == 1 && checkoutTypes[0].CheckType == "cash" && checkoutDatas.ChangePrice > 0)
            {
                collectionDetail += string.Format("现金收款:{0},找零:{1} ", checkoutDatas.ReceivablePrice, checkoutDatas.ChangePrice);
            }
            else
            {
                checkoutTypes.ForEach(it => collectionDetail += string.Format("{0}:{1} ", it.CheckName, it.CheckoutAmount));
            }
            collectionDetail = string.Format("[{0}]", collectionDetail.TrimEnd(' '));

            PrintManager printManager = new PrintManager();
            printManager.CheckoutPrint(new Order()
            {
                Action = PrintActionEnum.Check,
                CreateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                DeviceId = ConfigManager.Instance.Config.GUID,
                FinalPrice = decimal.Parse(orderInfo.FinalPrice),
                From = TakeawayService.GetThirdPartyOrderFrom(requestCheckOutSubmitDTO.OrderFrom),
                Goods = printGoods,
                OrderId = orderInfo.OrderId,
                OrderType = OrderTypeEnum.Takeaway,
                PayType = payType,
                SN = orderInfo.SN,
                Snack = snacksDto,
                StaffId = EmployeeService.GetStaffId(),
                StaffName = SystemValue.RealName,
                TotalPrice = checkoutDatas.NonGiveTotalPrice + checkoutDatas.GiveDiscount,
                DiscountPrice = orderInfo.DiscountPrice,
                DiscountDetail = orderInfo.DiscountDetail,
                PrivilegeName = orderInfo.PrivilegeName,
                CollectionDetail = collectionDetail,
                MemberInfo = null,
                TakeawayInfo = checkoutReturn.TakeawayInfo,
            });

            CommonServices.PhpOperateLogSync(orderInfo.OrderId);
        }

        CalculateReturn GetCheckoutDiscounts(int orderId, ref string errorInfo, bool isCheckout = true)
        {
            // Builds a CalculateReturn without computing any discounts. Every discount field stays
            // 0 and the member, coupon, voucher and privilege data stay null. Only the totals, the
            // gift amount, the earnest and the order's own Real_price and Discount are filled in.
            try
            {
                List<HistoryGoodDTO> goodsList = null;
                OrderDto order = null;
                MemberDto memInfo = null;
                List<CustomCashCouponRecord> cashCouponRecords = null;
                VouchersDto voucherCoupon = null;
                MerchantForCheckout merchantInfo = null;
                MemberLevelIdDto memLevelInfo = null;
                PrivilegeBeansDTO privilegeInfo = null;
                TakeAwayOrderDTO takeawayInfo = null;

                var goodInfos = OrderLogic.Instance.GetKcOrderGoodInfoByOrderId(orderId, false);
                goodsList = goodInfos.Goods.ToList();

                order = OrderLogic.Instance.GetOrder(orderId);
                // A missing order, a missing merchant or any exception returns null with a reason
                // in errorInfo.
                if (order == null)
                {
                    errorInfo = "订单信息获取失败";
                    return null;
                }

                decimal takeawayPrice = 0;
                decimal deliverPrice = 0;

                //外卖订单
                SqlTakeawayOrderDto takeawayOrder = TakeawayService.GetTakeawayInfo(orderId);
                // Orders without a takeaway row contribute 0 for packing and delivery and carry no
                // TakeawayInfo.
                if (takeawayOrder != null)
                {
                    takeawayPrice = takeawayOrder.Takeaway_price;
                    deliverPrice = takeawayOrder.Deliver_Price;

                    takeawayInfo = new TakeAwayOrderDTO()
                    {
                        ActiveArr = takeawayOrder.Active_arr + "",
                        Address = takeawayOrder.Address,
                        ContectPhone = takeawayOrder.Contact_phone,
                        Name = takeawayOrder.Contact_name,
                        PackagePrice = takeawayOrder.Takeaway_price,
                        DeliverPrice = takeawayOrder.Deliver_Price,
                        OnTime = takeawayOrder.Ontime.ToString("yyyy-MM-dd HH:mm:ss"),
                        Mark = takeawayOrder.Mark,
                        Earnest = takeawayOrder.Earnest,
                    };
                }

                // Merchant info is cached in SystemValue after the first fetch. A fetch that
                // returns null stores null, so the next call fetches again.
                if (SystemValue.CurCheckoutMerchantInfo == null)
                {
                    merchantInfo = MerchantsLogic.Instance.GetMerchantForCheckout();
                    SystemValue.CurCheckoutMerchantInfo = merchantInfo;
                }
                else
                {
                    merchantInfo = (MerchantForCheckout)SystemValue.CurCheckoutMerchantInfo;
                }

                if (merchantInfo == null)
                {
                    errorInfo = "商家信息获取失败";
                    return null;
                }

                var giveGoods = goodsList.FindAll(it => it.IsGive);
                var normalGoods = goodsList.FindAll(it => !it.IsGive);

                // The non-gift total includes packing and delivery. For example, normal goods 50,
                // packing 2 and delivery 5 give 57. The gift total stays separate as giveDiscount.
                decimal nonGiveTotalPrice = GoodsDataService.CalculateTotalPrice(normalGoods, false) + takeawayPrice + deliverPrice;
                decimal giveDiscount = giveGoods.Any() ? GoodsDataService.CalculateTotalPrice(giveGoods, false) : 0m;
                decimal activityRechargeDiscount = 0m;  //充值满减优惠
                decimal customGoodsDiscount = 0m;  //自定义菜品优惠
                decimal rebateGoodsDiscount = 0m;  //打折菜品优惠
                decimal memberTotalDiscount = 0m;  //会员价优惠
                decimal wipeDiscount = 0m;  //抹零优惠
                decimal privilegeDiscount = 0m;  //权限折扣优惠
                decimal pointDiscount = 0m;  //积分抵现优惠
                decimal couponDiscount = 0m;  //代金券优惠
                decimal voucherDiscount = 0m;  //优惠券优惠
                decimal roundDiscount = 0m;  //舍入优惠
                int pointCostCount = 0;    //积分抵现积分个数
                decimal earnest = OrderService.GetTakeawayEarnest(orderId);

                var calculteDatas = new CalculateReturn()
                {
                    CashCouponRecords = cashCouponRecords,
                    VoucherCoupon = voucherCoupon,
                    COrder = order,
                    MemInfo = memInfo,
                    MemLevelInfo = memLevelInfo,
                    MerchantInfo = merchantInfo,
                    OrderGoodsList = goodsList,
                    PrivilegeInfo = privilegeInfo,
                    TakeawayInfo = takeawayInfo,
                    CheckoutDatas = new CheckoutDatas()
                    {
                        OrderId = orderId,
                        YingShouAfterRound = (decimal)order.Real_price,
                        ActivityRechargeDiscount = activityRechargeDiscount,
                        CouponDiscount = couponDiscount,
                        VoucherDiscount = voucherDiscount,
                        CustomGoodsDiscount = customGoodsDiscount,
                        GiveDiscount = giveDiscount,
                        MemberTotalDiscount = memberTotalDiscount,
                        NonGiveTotalPrice = nonGiveTotalPrice,
                        PointCostCount = pointCostCount,
                        PointDiscount = pointDiscount,
                        PrivilegeDiscount = privilegeDiscount,
                        RebateGoodsDiscount = rebateGoodsDiscount,
                        RoundDiscount = roundDiscount,
                        WipeDiscount = wipeDiscount,
                        DiscountTotal = order.Discount,
                        OrderSn = order.Sn + "",
                        RefundEarnest = 0,
                        PrivilegePercent = "",
                        Earnest = earnest,
                    }
                };
                return calculteDatas;
            }
            catch (Exception ex)
            {
                errorInfo = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 勾选订单结账
        /// </summary>
        void CheckoutThirdpartOrder(object id)
        {
            // Three routes. In Eleme and Meida modes the order is checked out on the server with a
            // "unite" request that pays the row's TotalPrice through the platform's custom pay
            // type. In plain mode the order must pass CanCheckout and is then handed to the
            // full-screen checkout view through events.
            string from = "";
            int customPayId = 0;

            if (OrderManagementMainViewModel.ElemeChecked)
            {
                //饿了么订单
                if (elemePayTypeId == 0)
                {
                    elemePayTypeId = PayTypeService.GetPayTypeId("饿了么");
                }

                if (elemePayTypeId <= 0)
                {
                    HttpBaseHelper.Instance.ShowMessage("请在后台添加一个名称包含‘饿了么’的自定义结账方式", "提示");
                    return;
                }

                from = "ele";
                customPayId = elemePayTypeId;
            }
            else if (OrderManagementMainViewModel.MeidaChecked)
            {
                if (meituanPayTypeId == 0)
                {
                    meituanPayTypeId = PayTypeService.GetPayTypeId("美团");
                }

                //美团订单
                if (meituanPayTypeId <= 0)
                {
                    HttpBaseHelper.Instance.ShowMessage("请在后台添加一个名称包含‘美团’的自定义结账方式", "提示");
                    return;
                }

                from = "meituan";
                customPayId = meituanPayTypeId;
            }
            else
            {
                string errorMsg;
                // id.ToString() is called before any null check, so this route needs a non-null
                // parameter.
                string orderIdCheckout = id.ToString();
                if (!(new OrderMgtService()).CanCheckout(orderIdCheckout, out errorMsg))
                {
                    HttpBaseHelper.Instance.ShowMessage(errorMsg, "提示");
                    return;
                }

                eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowFullScreenCheckOutView"));
                // Positional payload: order id, empty, the CheckoutEnum.外卖 name, empty. The
                // completeDeliverTh handler publishes the same shape.
                string[] message = new string[]
                {
                    orderIdCheckout,
                    string.Empty,
                    CheckoutEnum.外卖.ToString(),
                    string.Empty
                };
                eventAggregator.GetEvent<TakeoutCheckoutMessageEvent>().Publish(message);

                return;
            }

            string orderId = id.ToString();
            if (string.IsNullOrEmpty(orderId))
                return;

            // The row must be on the current page, because its TotalPrice supplies the amount.
            var model = RespondTakeAwayOrderDTOViewModel.OrderDatas.FirstOrDefault(it => it.COrder.ID.Equals(orderId));
            if (model == null)
                return;

            if (string.IsNullOrEmpty(from))
                return;

            string requestUrl = UrlPathInfo.Instance.ScreenTakeawayCheckoutOnCheckoutClick;
            // For example, order 101 with TotalPrice 58.50 and pay id 7 gives
            // "order_id=101&...&realPrice=58.50&customPayId=0" and later
            // unite_custom=[{"id":"7","value":"58.50"}]. The doubled braces escape literal braces
            // in string.Format.
            string param = string.Format("order_id={0}&seat_id=&invoice=0&wipePrice=0&realPrice={1}&customPayId=0",
                orderId, model.COrder.TotalPrice);
            param += string.Format("&checkType=unite&privilegeBeans=&clearSeat=1&unite_custom=[{{\"id\":\"{0}\",\"value\":\"{1}\"}}]",
                customPayId, model.COrder.TotalPrice);
            param += string.Format("&unite_cash =&unite_card=&unite_bank=0&debts_mark=&debts_mobile=&debts_name=&is_use_cash_coupon=F", new object[0]);
            param += string.Format("&is_use_member=F&is_use_privilege_beans=F&is_use_voucher=F&from={0}", from);

            var jObj = HttpBaseHelper.Instance.GetRequestJObjectSync(requestUrl, param);

            // On failure the server message is shown. On success the 进行中 tab is reloaded at page
            // 1, which also sets int_PageIndex to 1 whatever tab was open.
            if (!(bool)jObj["result"])
            {
                string message = jObj["msg"].ToString();
                HttpBaseHelper.Instance.ShowMessage("结账失败：" + message, "提示");
            }
            else
            {
                GetWaitAuditDatas(TakeAwayOrderState.进行中, 1, "", "", "");
            }
        }

        private void OpenInformation(object cOrder)
        {
            // Chooses the window by tab: Model1, Model2 and Model3 of OrderInformationViewModel
            // for tabs 0, 2 and 3, and the in-progress window with the server id for tabs 1 and 4.
            // Any other index opens nothing.
            var model = cOrder as TakeAwayCOrderDTOViewModel;
            int orderID = int.Parse(model.ID);
            if (int_PageIndex == 0)
                this.OrderInformationViewModel.ShowWindow(OpenOrderInformationType.Model1, orderID);
            else if (int_PageIndex == 1)
                this.TakeAwayOrderInfoByInProgressWinViewModel.ShowWindow(orderID, model.ServerCOrderId);
            else if (int_PageIndex == 2)
                this.OrderInformationViewModel.ShowWindow(OpenOrderInformationType.Model2, orderID);
            else if (int_PageIndex == 3)
                this.OrderInformationViewModel.ShowWindow(OpenOrderInformationType.Model3, orderID);
            else if (int_PageIndex == 4)
                this.TakeAwayOrderInfoByInProgressWinViewModel.ShowWindow(orderID, model.ServerCOrderId);
        }

        /// <summary>
        /// 开始配送
        /// </summary>
        private void DoStartDeliverCommand(object cOrder)
        {
            // Answering No aborts the action. Otherwise the work moves to a background thread
            // while the busy overlay shows.
            if (new MessageBoxService().Show("确定要配送该外卖订单？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.No)
                return;

            WaitMessage = "正在开始配送订单，请稍等";
            IsSaving = true;
            Thread th = new Thread(startDeliverTh);
            th.IsBackground = true;
            th.Start(cOrder);
        }

        /// <summary>
        /// 配送完成
        /// </summary>
        private void DoCompleteDeliverCommand(object cOrder)
        {
            // Same confirm-then-thread pattern as start delivery, handled by completeDeliverTh.
            if (new MessageBoxService().Show("确定该外卖订单配送完成？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.No)
                return;

            WaitMessage = "正在完成配送订单，请稍等";
            IsSaving = true;
            Thread th = new Thread(completeDeliverTh);
            th.IsBackground = true;
            th.Start(cOrder);
        }

        /// <summary>
        /// 配送日志
        /// </summary>
        private void OpenFengniaoLogsCommand(object cOrder)
        {
            // The window is resolved from the service locator and given the local id before
            // ShowDialog, which blocks until the window closes.
            var model = cOrder as TakeAwayCOrderDTOViewModel;
            int orderID = int.Parse(model.ID);
            var win = serviceLocator.GetInstance<FengniaoLogWin>();
            win.LocalOrderId = orderID;
            win.ShowDialog();
        }

        //处理第三方外卖订单   取消订单
        private void CancelOpenPlatformOrder(object order)
        {
            // Meida and Eleme modes cancel on the platform in the background (index 1). Baidu and
            // plain modes fall through to a local cancel with a fixed reason, followed by a reload
            // on the current page.
            if (OrderManagementMainViewModel.MeidaChecked || OrderManagementMainViewModel.ElemeChecked)
            {
                if (new MessageBoxService().Show("确定要取消该新订单？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    return;
                }

                WaitMessage = "正在取消订单，请稍等";
                IsSaving = true;
                Thread th = new Thread(cancelOpenPlatformOrderTh);
                th.IsBackground = true;
                th.Start(order);
            }
            else
            {
                if (new MessageBoxService().Show("确定要取消该外卖订单？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    return;
                }

                var model = order as TakeAwayCOrderDTOViewModel;
                CancelOrder(model.ID, "商家拒绝接收该订单");

                GetWaitAuditDatas((TakeAwayOrderState)int_PageIndex, RespondTakeAwayOrderDTOViewModel.PagingData.Page, "", "", "");
            }
        }

        //处理第三方外卖订单   接收订单
        private void ReceiveOpenPlatformOrder(object order)
        {
            // Any platform mode accepts on the platform in the background (index 0), which also
            // localises and checks out the order. Plain mode calls AcceptOrder with the FengNiao
            // check and then reloads the current page.
            if (OrderManagementMainViewModel.MeidaChecked || OrderManagementMainViewModel.ElemeChecked || OrderManagementMainViewModel.BaiduChecked)
            {
                WaitMessage = string.Format("正在接收第三方外卖平台订单，请稍等");
                IsSaving = true;
                Thread th = new Thread(acceptOpenPaltformOrderTh);
                th.IsBackground = true;
                th.Start(order);
            }
            else
            {
                var model = order as TakeAwayCOrderDTOViewModel;
                AcceptOrder(model.ID, true, model.ServerCOrderId);
                GetWaitAuditDatas((TakeAwayOrderState)int_PageIndex, RespondTakeAwayOrderDTOViewModel.PagingData.Page, "", "", "");
            }
        }

        /// <summary>
        /// Set just before LoadUncheckOrderInfo so that the asynchronous callback labels its log
        /// entries as accepted or rejected. Because it is a single shared field, overlapping
        /// requests read whatever value was written last.
        /// </summary>
        private bool _isAcceptOrder = true;//标记是否接收订单
        void LoadUncheckOrderInfo(string orderID)
        {
            // Requests the order view asynchronously. RequestCallback writes one operation log
            // entry per goods line.
            string param = string.Format("id={0}", orderID);
            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenOrderConsoleOnTakeawayOrderViewClick, param, RequestCallback, null);
        }

        private void RequestCallback(JObject resultObj)
        {
            RespondOrderInformationByTakeAwayDTO orderInformation;
            if (JsonConvertTool.SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult<RespondOrderInformationByTakeAwayDTO>(resultObj, out orderInformation))
            {
                if (orderInformation != null && orderInformation.COrderGoods != null)
                {
                    foreach (var g in orderInformation.COrderGoods)
                    {
                        // SubTotal is the count times the price, formatted with two decimals, for
                        // example 2 × 12.5 gives "25.00".
                        g.CGoods.SubTotal = (Convert.ToDouble(g.COrderGoodsItems.GoodsNum) * Convert.ToDouble(g.COrderGoodsItems.Price)).ToString("F2");

                        var logModel = new OperationlogModel();
                        logModel.OperatorId = OperationLogService.GetLoginStuffId();
                        logModel.OrderId = int.Parse(orderInformation.OrderInfo.OrderID);
                        logModel.Type = "shdd";
                        logModel.Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
                        logModel.ComeFrom = "pc";
                        // The same goods count fills both the pending and the decided quantity,
                        // followed by the unit and the accept or reject word chosen by
                        // _isAcceptOrder.
                        logModel.Content = string.Format("{0}，待审数量：{1}{2}，{3}数量：{1}{2} ",
                            g.CGoods.Name, g.COrderGoodsItems.GoodsNum, g.CGoods.Unit, _isAcceptOrder ? "通过" : "拒绝");
                        logModel.AuthorizerId = 0;
                        OperationLogService.Add(logModel);
                    }
                }
            }
        }

        private void acceptOpenPaltformOrderTh(object order)
        {
            // Runs the whole accept path on this thread, then clears IsSaving through the
            // dispatcher because the view binds to it.
            DoOrderAcceptOrCancel_OpenPlatform(order, 0);
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
            {
                IsSaving = false;
            }));
        }

        private void cancelOpenPlatformOrderTh(object order)
        {
            DoOrderAcceptOrCancel_OpenPlatform(order, 1);
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
            {
                IsSaving = false;
            }));
        }

        private void startDeliverTh(object order)
        {
            var model = order as TakeAwayCOrderDTOViewModel;

            // Marks the order as delivering and reloads. GetWaitAuditDatas fetches on this thread
            // and queues the list update on the dispatcher.
            OrderService.UpdateTakeawayActive_Deliver(model.ID);
            GetWaitAuditDatas((TakeAwayOrderState)int_PageIndex, RespondTakeAwayOrderDTOViewModel.PagingData.Page, "", "", "");
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
            {
                IsSaving = false;
            }));
        }

        private void completeDeliverTh(object order)
        {
            var model = order as TakeAwayCOrderDTOViewModel;

            var orderInfo = OrderLogic.Instance.GetOrder(int.Parse(model.ID));
            //已完成支付,直接更新订单状态
            if (orderInfo.Is_done == 1)
            {
                // An unpaid order is sent to the full-screen checkout view instead, and those
                // events are published from this background thread.
                OrderService.UpdateTakeawayActive(model.ID);
            }
            else
            {
                eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowFullScreenCheckOutView"));
                string[] message = new string[] { model.ID, string.Empty, CheckoutEnum.外卖.ToString(), "" };
                eventAggregator.GetEvent<TakeoutCheckoutMessageEvent>().Publish(message);
            }

            GetWaitAuditDatas((TakeAwayOrderState)int_PageIndex, RespondTakeAwayOrderDTOViewModel.PagingData.Page, "", "", "");
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
            {
                IsSaving = false;
            }));
        }

        private void DoOrderAcceptOrCancel_OpenPlatform(object order, int index)
        {
            // index 0 means accept and 1 means cancel. After the platform call, a success either
            // localises and checks out the order under _lock or cleans up the checkout data and
            // cancels locally. Goods logs and an operation-log sync follow. A failure is reported
            // on the dispatcher. Every path ends with a reload of the current page.
            TakeAwayCOrderDTOViewModel cOrderInfo = order as TakeAwayCOrderDTOViewModel;
            string errMsg = "";
            bool isSuc = false;

            isSuc = OpenPlatformAcceptOrCancel(index, cOrderInfo.ServerCOrderId, out errMsg);

            if (isSuc)
            {
                if (index == 0)
                {
                    //接受订单会自动进行结账
                    lock (_lock)
                    {
                        try
                        {
                            LocalizeThirdOrderAndCheckout(cOrderInfo.ID);
                        }
                        catch (Exception ex)
                        {
                            SysLogsManager.Instance.AddLogs(ex.Message);
                            HttpBaseHelper.Instance.ShowMessage("结账失败：" + ex.Message, "提示");
                        }
                    }
                }
                else
                {
                    //清除第三方外卖结账数据
                    OrderService.CleanOpenPlatformCheckout(cOrderInfo.ID);

                    // OpenPlatformAcceptOrCancel sets errMsg to empty on every successful return,
                    // so the local cancel reason here is empty.
                    CancelOrder(cOrderInfo.ID, errMsg);
                }
                // The accept/reject flag has to be set before the asynchronous log request starts.
                _isAcceptOrder = index == 0;
                LoadUncheckOrderInfo(cOrderInfo.ID);

                //记录操作日志
                CommonServices.PhpOperateLogSync(cOrderInfo.ID);
            }
            else
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                {
                    if (index == 0)
                    {
                        messageBoxService.Show(string.IsNullOrEmpty(errMsg) ? "订单接收失败" : errMsg, "提示");
                    }
                    else
                    {
                        // For a failed cancel, the user can choose to force a local cancel that
                        // keeps the platform's error text as the reason.
                        if (new MessageBoxService().Show(string.Format("取消订单失败，原因：{0}，是否强制取消？", string.IsNullOrEmpty(errMsg) ? "无" : errMsg), "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                        {
                            //主动取消订单
                            CancelOrder(cOrderInfo.ID, errMsg);
                        }
                    }
                }));
            }

            // Queued before any dialog above is answered, so the reload can finish before a forced
            // cancel happens.
            GetWaitAuditDatas((TakeAwayOrderState)int_PageIndex, RespondTakeAwayOrderDTOViewModel.PagingData.Page, "", "", "");
        }

        bool OpenPlatformAcceptOrCancel(int index, string serverOrderId, out string errMsg)
        {
            // Form parameters carry the token, the device GUID and the server order id. A cancel
            // also adds a reason. The endpoint is picked by platform flag, with MeidaChecked
            // tested first.
            string param = string.Format("token={0}&device_sid={1}&order_id={2}", SystemValue.Token, ConfigManager.Instance.Config.GUID, serverOrderId);
            if (index == 1)
                param += "&reason=商家取消订单";

            string apiType = "";
            if (OrderManagementMainViewModel.MeidaChecked)
            {
                apiType = index == 0 ? UrlPathInfo.Instance.ConfirmMeituanOrder : UrlPathInfo.Instance.CancelMeituanOrder;
            }
            else if (OrderManagementMainViewModel.ElemeChecked)
            {
                apiType = index == 0 ? UrlPathInfo.Instance.ConfirmElemeOrder : UrlPathInfo.Instance.CancelElemeOrder;
            }
            else if (OrderManagementMainViewModel.BaiduChecked)
            {
                apiType = index == 0 ? UrlPathInfo.Instance.ConfirmBaiduOrder : UrlPathInfo.Instance.CancelBaiduOrder;
            }

            // Uses GlobalConfig's CloudIp when set and otherwise a built-in base, then joins the
            // endpoint path with a slash.
            string baseUrl = string.IsNullOrEmpty(GlobalConfig.Instance.CloudIp) ? "https://cloudapi.takeaway.example" : GlobalConfig.Instance.CloudIp;
            string url = string.Format("{0}/{1}", baseUrl, apiType);

            JObject jobj = HttpBaseHelper.Instance.GetRequestJObjectSync(url, param);
            string msg;
            if (!JsonConvertTool.SingleJsonConvertHelper.Instance.CheckJsonResult(jobj, out msg))
            {
                // After a failed call, the platform status is checked. For Meida, statuses "4",
                // "6" and "8" count as success; for Eleme, "valid" and "settled" do. In both cases
                // errMsg is left empty. Baidu has no such fallback and returns the server message.
                if (OrderManagementMainViewModel.MeidaChecked)
                {
                    string status = TakeawayService.GetMeituanOrderStatus(serverOrderId);
                    //主动取消或确认订单遇到订单过期时，强制关闭订单
                    switch (status)
                    {
                        case "4":
                        case "6":
                        case "8":
                            errMsg = "";
                            return true;
                    }
                }
                else if (OrderManagementMainViewModel.ElemeChecked)
                {
                    string status = TakeawayService.GetElemeOrderStatus(serverOrderId);
                    //主动取消或确认订单遇到订单过期时，强制关闭订单
                    switch (status)
                    {
                        case "valid":
                        case "settled":
                            errMsg = "";
                            return true;
                    }
                }

                errMsg = msg;
                return false;
            }
            else
            {
                errMsg = "";
                return true;
            }
        }
        private void CancelOrder(string orderId, string cancelReasonStr)
        {
            // Sends the takeaway cancel request synchronously. isSnack is always false, so the
            // snack endpoint is never chosen. Nothing is returned, and callers reload the list
            // afterwards.
            var requestModel = new RequestTakeAwayOrderInfoCancelReasonDTO();
            requestModel.CancelReason = cancelReasonStr;
            requestModel.OrderID = orderId;

            string param = JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToString(requestModel);

            string requestUrl = string.Empty;
            bool isSnack = false;
            if (isSnack)
            {
                requestUrl = UrlPathInfo.Instance.KcSnackCancel;
            }
            else
            {
                requestUrl = UrlPathInfo.Instance.ScreenOrderConsoleOnCancelTakeawayOrderClick;
            }

            JObject jobj = HttpBaseHelper.Instance.GetRequestJObjectSync(requestUrl, param);
        }
        #region 数据获取与转换

        /// <summary>
        /// 设置正确的订单状态
        /// </summary>
        private void SetRespondTakeAwayOrderDTOViewModel(RespondTakeAwayOrderDTO dto)
        {
            // Runs on the dispatcher. For each row it sets a 1-based Index, RealState, the
            // FengNiao status and, for pending mini-program orders, a recomputed total. It then
            // maps the DTO into the bound view model and sets the button, page-text and
            // third-party flags.
            foreach (var item in dto.OrderDatas)
            {
                item.Index = dto.OrderDatas.IndexOf(item) + 1;
                // RealState becomes "1" only in Meida mode when the server left it null. Every
                // other row, including rows that already had a value, is overwritten with "0".
                item.COrder.RealState = OrderManagementMainViewModel.MeidaChecked && item.COrder.RealState == null
                    ? "1" : "0";

                // Rows with delivery type "fn" get their status from FengNiaoService through the
                // parsed ServerCOrderId, one call per row. All other rows get 0.
                item.TakeAwayOrder.FengniaoStatus = item.TakeAwayOrder.DeliverType == "fn" ? FengNiaoService.GetDistributeLogStatus(int.Parse(item.COrder.ServerCOrderId)) : 0;

                // For 待审核 rows whose ComeFrom ends with "小程序", unchecked goods are added to a
                // positive total. A zero total is rebuilt from the unchecked goods plus delivery
                // plus packing, for example 40 + 5 + 2 = "47.00". Any failure keeps the original
                // total.
                if (item.TakeAwayOrder.ComeFrom.EndsWith("小程序") && item.TakeAwayOrder.ActiveArr == "待审核")
                {
                    try
                    {
                        var takeaway = TakeawayService.GetTakeawayInfo(int.Parse(item.COrder.ID));
                        if (takeaway != null)
                        {
                            decimal goodsPrice = GoodsDataService.GetUnCheckGoodsTotalPrice(item.COrder.ID);
                            decimal totalPrice = decimal.Parse(item.COrder.TotalPrice);
                            if (totalPrice > 0)
                            {
                                totalPrice += goodsPrice;
                            }
                            else
                            {
                                totalPrice = goodsPrice + takeaway.Deliver_Price + takeaway.Takeaway_price;
                            }
                            item.COrder.TotalPrice = totalPrice.ToString("F2");
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            DtoAndViewModelMapper.MapDTOToViewModel(RespondTakeAwayOrderDTOViewModel, dto);

            // The per-row platform buttons appear only in Meida and Eleme modes.
            RespondTakeAwayOrderDTOViewModel.IsShowButton = OrderManagementMainViewModel.MeidaChecked || OrderManagementMainViewModel.ElemeChecked;
            // Page text has the form "page/pages", for example page 2 with 45 orders gives "2/3".
            RespondTakeAwayOrderDTOViewModel.PageNoText = string.Format("{0}/{1}", RespondTakeAwayOrderDTOViewModel.PagingData.Page,
                Math.Ceiling((double)RespondTakeAwayOrderDTOViewModel.PagingData.Count / int_PageCount));
            RespondTakeAwayOrderDTOViewModel.ShowThirdPartState = orderFrom.Equals("meituan") || orderFrom.Equals("ele") || orderFrom.Equals("baidu");
        }

        /// <summary>
        /// 接受订单蜂鸟配送，更新订单状态
        /// </summary>
        void AddToFengniaoThread(object tupObj)
        {
            // Posts the distribution request for the server id held in the tuple. On failure it
            // logs the raw response and shows the message. On success it sets the local delivery
            // type to "fn" so later loads fetch the FengNiao status. IsSaving is reset directly
            // from this thread.
            Tuple<string, string> tup = tupObj as Tuple<string, string>;

            string param = string.Format("token={0}&device_sid={1}&order_id={2}", SystemValue.Token, ConfigManager.Instance.Config.GUID, tup.Item2);
            string baseUrl = string.IsNullOrEmpty(GlobalConfig.Instance.CloudIp) ? "https://cloudapi.takeaway.example" : GlobalConfig.Instance.CloudIp;
            string url = string.Format("{0}/{1}", baseUrl, UrlPathInfo.Instance.ApplyFengNiaoDistribute);

            JObject jobj = HttpBaseHelper.Instance.GetRequestJObjectSync(url, param);
            string msg;
            if (!JsonConvertTool.SingleJsonConvertHelper.Instance.CheckJsonResult(jobj, out msg))
            {
                SysLogsManager.Instance.AddLogs("AddToFengniaoThread: " + jobj.ToString());
                HttpBaseHelper.Instance.ShowMessage(msg, "提示");
            }
            else
            {
                OrderService.ChangeTakeawayDeliverType(tup.Item1, "fn");
            }

            IsSaving = false;
        }

        /// <summary>
        /// 接收订单监听蜂鸟配送状态
        /// </summary>
        void UpdateFengniaoDeliverStatus()
        {
            // Each status push carries the local order id in Item1 and the new status in Item2.
            // Only a row on the current page is updated; any other push is ignored.
            eventAggregator.GetEvent<FengNiaoStatusChange>().Subscribe((model) =>
            {
                var info = model;

                var data = RespondTakeAwayOrderDTOViewModel.OrderDatas.FirstOrDefault(it => it.COrder.ID == info.Item1.ToString());
                if (data != null)
                {
                    data.TakeAwayOrder.FengniaoStatus = info.Item2;
                }
            });
        }

        /// <summary>
        /// 获取对应状态的winformsAPI数据
        /// </summary>
        /// <param name="state">状态编号（0,1,2,3）</param>
        /// <param name="pageNo">页码</param>
        public void GetWaitAuditDatas(TakeAwayOrderState state, int pageNo, string startTime = "", string endTime = "", string searchContent = "")
        {
            // Active codes by state: 待审核 "0", 进行中 "2,3,6", 已完成 "5", 已取消 "1", 配送中 "4,7". Only the
            // first two states update int_PageIndex and the tab flags. The date and keyword
            // filters come from StartDate, EndDate and KeyWord rather than from the string
            // parameters.
            IsShowSn = Visibility.Collapsed;
            string active = "";
            switch (state)
            {
                //待审核(iActive = 0)
                case TakeAwayOrderState.待审核:
                    ShowMeidaRelated = OrderManagementMainViewModel.MeidaChecked ? Visibility.Visible : Visibility.Collapsed;
                    active = "0";
                    IsType1Checked = true;
                    IsType2Checked = false;
                    int_PageIndex = 0;
                    break;
                case TakeAwayOrderState.进行中:
                    ShowMeidaRelated = OrderManagementMainViewModel.MeidaChecked ? Visibility.Visible : Visibility.Collapsed;
                    // The serial number column shows only on 进行中, because it is collapsed again at
                    // the start of every load.
                    IsShowSn = Visibility.Visible;
                    IsType1Checked = false;
                    IsType2Checked = true;
                    int_PageIndex = 1;
                    active = "2,3,6";
                    break;
                //已完成(iActive = 5)
                case TakeAwayOrderState.已完成:
                    ShowMeidaRelated = OrderManagementMainViewModel.MeidaChecked ? Visibility.Visible : Visibility.Collapsed;
                    active = "5";

                    break;
                //已取消(iActive = 1)
                case TakeAwayOrderState.已取消:
                    active = "1";
                    break;
                case TakeAwayOrderState.配送中:
                    active = "4,7";
                    break;
            }

            var dto = new RequestTakeAwayOrderDTO()
            {
                Active = active,
                RequestPagingDTO = new RequestPagingDTO()
                {
                    Limit = int_PageCount,
                    Page = pageNo
                },
            };

            if (!string.IsNullOrEmpty(StartDate))
            {
                // Slashes become dashes, and the range covers whole days, from 0:00:00 on the
                // start date to 23:59:59 on the end date.
                dto.StartTime = StartDate.Replace("/", "-") + " 0:00:00";
            }

            if (!string.IsNullOrEmpty(EndDate))
            {
                dto.EndTime = EndDate.Replace("/", "-") + " 23:59:59";
            }

            if (!string.IsNullOrEmpty(KeyWord))
            {
                dto.Keyword = KeyWord;
            }

            dto.From = "";
            // If more than one flag is set, Eleme takes precedence over Meida, and Meida over
            // Baidu.
            if (OrderManagementMainViewModel.ElemeChecked)
            {
                dto.From = "ele";
            }
            else if (OrderManagementMainViewModel.MeidaChecked)
            {
                dto.From = "meituan";
            }
            else if (OrderManagementMainViewModel.BaiduChecked)
            {
                dto.From = "baidu";
            }
            this.orderFrom = dto.From;

            // The fetch is synchronous on the calling thread. A null result or null rows return
            // early and leave the current list on screen.
            var takeawayList = TakeawayService.GetTakeawayList(active, dto.From, pageNo, int_PageCount, dto.StartTime, dto.EndTime, dto.Keyword);

            if (takeawayList == null || takeawayList.OrderDatas == null)
                return;
            // Rows are sorted newest update first. This deferred query is evaluated inside the
            // dispatcher callback when the collection is built.
            var datas = takeawayList.OrderDatas.OrderByDescending(it => it.COrder.UpdateTime);

            //避免跨线程修改集合导致UI绑定出错
            System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
            {
                takeawayList.OrderDatas = new ObservableCollection<LorveZo.DataTransportObject.OrderManagementModel.TakeAwayOrdersDTO>(datas);
                SetRespondTakeAwayOrderDTOViewModel(takeawayList);
            }));
        }

        /// <summary>
        /// 获取winformsAPI数据回调
        /// </summary>
        /// <param name="jObj">winformsAPI返回的JObject</param>
        private void GetTackawayOrderCallback(JObject jObj)
        {
            // Parses the JSON into a DTO, sorts it newest first and maps it on the calling thread.
            RespondTakeAwayOrderDTO dto;
            if (JsonConvertTool.SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult<RespondTakeAwayOrderDTO>(jObj, out dto))
            {
                if (dto == null || dto.OrderDatas == null)
                    return;
                var datas = dto.OrderDatas.OrderByDescending(it => it.COrder.UpdateTime);

                dto.OrderDatas = new ObservableCollection<LorveZo.DataTransportObject.OrderManagementModel.TakeAwayOrdersDTO>(datas);
                SetRespondTakeAwayOrderDTOViewModel(dto);
            }

            // The tab-0 notification is published even when parsing fails.
            if (PageIndex == 0)
            {
                eventAggregator.GetEvent<OrderMgtMsgNotifyEvent>().Publish(true);
            }
        }

        #endregion

        private string keyword;

        /// <summary>
        /// Keyword filter read by GetWaitAuditDatas. Turning off condition search clears the
        /// backing field directly, without a change notification.
        /// </summary>
        public string KeyWord
        {
            get
            {
                return keyword;
            }
            set
            {
                SetProperty(ref keyword, value, "KeyWord");
            }
        }

        private UserLoginViewModel userLoginViewModel;

        public UserLoginViewModel UserLoginViewModel
        {
            get
            {
                return userLoginViewModel;
            }
            set
            {
                SetProperty(ref userLoginViewModel, value, "UserLoginViewModel");
            }
        }

        Visibility isShowSn;
        /// <summary>
        /// Collapsed at the start of every load and made visible only for 进行中.
        /// </summary>
        public Visibility IsShowSn
        {
            get { return isShowSn; }
            set
            {
                isShowSn = value;
                RaisePropertyChangedEvent("IsShowSn");
            }
        }

        /// <summary>
        /// Set by InitEleme and widened by InitBaidu. It starts collapsed.
        /// </summary>
        Visibility _showElemeRelated = Visibility.Collapsed;
        public Visibility ShowElemeRelated
        {
            get { return _showElemeRelated; }

            set
            {
                _showElemeRelated = value;
                RaisePropertyChangedEvent("ShowElemeRelated");
            }
        }

        Visibility _showSearchByDate;
        public Visibility ShowSearchByDate
        {
            get
            {
                return _showSearchByDate;
            }
            set
            {
                _showSearchByDate = value;
                RaisePropertyChangedEvent("ShowSearchByDate");
            }
        }

        bool _conditionSearchChecked;
        public bool ConditionSearchChecked
        {
            get
            {
                return _conditionSearchChecked;
            }
            set
            {
                _conditionSearchChecked = value;
                RaisePropertyChangedEvent("ConditionSearchChecked");

                // Shows the date panel when condition search is checked. Unchecking clears
                // StartDate and EndDate with notifications and clears the keyword backing field
                // silently.
                ShowSearchByDate = value ? Visibility.Visible : Visibility.Collapsed;
                if (!value)
                {
                    StartDate = "";
                    EndDate = "";
                    keyword = "";
                }
            }
        }

        private string startDate;
        public string StartDate
        {
            get { return startDate; }
            set
            {
                startDate = value;
                RaisePropertyChangedEvent("StartDate");
            }
        }

        private string endDate;
        public string EndDate
        {
            get { return endDate; }
            set
            {
                endDate = value;
                RaisePropertyChangedEvent("EndDate");
            }
        }

        private bool _isType1Checked;

        /// <summary>
        /// Written only by GetWaitAuditDatas for 待审核 and 进行中. Other tabs leave both flags as they
        /// were.
        /// </summary>
        public bool IsType1Checked
        {
            get { return _isType1Checked; }
            set
            {
                _isType1Checked = value;
                RaisePropertyChangedEvent("IsType1Checked");
            }
        }

        private bool _isType2Checked;

        public bool IsType2Checked
        {
            get { return _isType2Checked; }
            set
            {
                _isType2Checked = value;
                RaisePropertyChangedEvent("IsType2Checked");
            }
        }

        private Visibility _showToDistribute;
        /// <summary>
        /// Set once in the constructor from SystemValue.FengNiaoEnabled.
        /// </summary>
        public Visibility ShowToDistribute
        {
            get
            {
                return _showToDistribute;
            }
            set
            {
                _showToDistribute = value;
                RaisePropertyChangedEvent("ShowToDistribute");
            }
        }

        /// <summary>
        /// Set by InitMeida and on every load of 待审核, 进行中 or 已完成. Other states keep the previous
        /// value.
        /// </summary>
        private Visibility _showMeidaRelated = Visibility.Collapsed;
        public Visibility ShowMeidaRelated
        {
            get { return _showMeidaRelated; }
            set
            {
                _showMeidaRelated = value;
                RaisePropertyChangedEvent("ShowMeidaRelated");
            }
        }

        /// <summary>
        /// Starts visible, and the constructor collapses it in any platform mode.
        /// </summary>
        private Visibility _showConditionSearch = Visibility.Visible;
        public Visibility ShowConditionSearch
        {
            get { return _showConditionSearch; }
            set
            {
                _showConditionSearch = value;
                RaisePropertyChangedEvent("ShowConditionSearch");
            }
        }
    }
}
