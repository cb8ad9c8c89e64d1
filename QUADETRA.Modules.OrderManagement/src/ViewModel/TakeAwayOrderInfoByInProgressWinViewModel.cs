/*
 * Drives a popup for one in-progress takeaway order. ShowWindow creates the commands, starts an
 * asynchronous load of the order details and picks which action buttons to show from the order's
 * source and delivery type. When the details arrive, RequestCallback recomputes line subtotals and
 * the displayed total, then, if a server order id is known, queries the open-platform status on a
 * background task, which can mark the order received, completed or cancelled locally. Checkout,
 * change-consumption and cancel hand off to other views through the event aggregator. The
 * courier-delivery commands call the cloud on background threads and switch the shared visibility
 * flags and _isUsingFengniao; all of them read ids stored by ShowWindow, so it must run first.
 */
using System;
using System.Linq;
using LorveZo.Tool.DataTool;
using LorveZo.DataTransportObject.OrderManagementModel;
using DtoMapDtoModel;
using WpfClient.Modules.CommonWindow.ViewModel;
using Microsoft.Practices.Prism.Events;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.DataTransportObject.UrlPath;
using Newtonsoft.Json.Linq;
using LorveZo.DataTransportObject;
using LorveZo.Tool.ViewTool;
using System.Windows;
using System.Threading;
using System.Reactive.Linq;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.WpfClient.Transport.ClientService;
using WpfClient.Moudlues.OrderManagement.Model;
using WpfClient.Moudlues.OrderManagement.Service;
using System.Windows.Input;
using LorveZo.Tool.TraceManager;
using Newtonsoft.Json;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.Config;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Service.Core.Helpers;

namespace WpfClient.Moudlues.OrderManagement.ViewModel
{
    /// <summary>
    /// IsShowing, inherited from PopWindowViewModelBase, opens and closes the popup; it is set true
    /// at the end of ShowWindow and false on close, checkout or change-consumption.
    /// </summary>
    public class TakeAwayOrderInfoByInProgressWinViewModel : PopWindowViewModelBase
    {
        #region 字段与属性

        /// <summary>
        /// Local order id kept as text. ShowWindow converts it from the int argument; the checkout,
        /// change-consumption and active-state requests send it as is, and CheckoutIfDeliverOver
        /// parses it back.
        /// </summary>
        private string _strOrderId = string.Empty;
        /// <summary>
        /// Cloud-side order id. An empty value or "0" skips the open-platform status query, and the
        /// courier calls pass it through int.Parse, so it must be numeric by the time those run.
        /// </summary>
        private string _serverOrderId = "";
        /// <summary>
        /// Lower-cased source returned by GetOrderDeliverType; ShowWindow uses it only to choose
        /// the button layout.
        /// </summary>
        private string _comeFrom = "";
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// True while the order is on courier delivery. CheckOutView then refuses checkout until
        /// the courier status is 3; ShowWindow and AddFengniaoThread set it, and
        /// CancelFengniaoLocal clears it.
        /// </summary>
        private bool _isUsingFengniao = false;
        private UserLoginViewModel _authViewModel;
        private WeightConfirmViewModel _weightConfirm;
        private bool _isSaving = false;
        private string _openPlatformStatus;
        private Visibility _showCheckoutStatus;
        private Visibility _showCancelFengniao;
        private string _waitMessage;
        private Visibility _showFengniao;
        private Visibility _showChangeConsume;
        private Visibility _showCheckout;
        private Visibility _showCancel;

        /// <summary>
        /// Exposes the authorization popup that UserPrivilege.ValidateAuth prepares in
        /// DoCancelOrderCommand, so the view can bind to it.
        /// </summary>
        public UserLoginViewModel AuthViewModel
        {
            get { return _authViewModel; }
            set { SetProperty(ref _authViewModel, value, () => this.AuthViewModel); }
        }

        #endregion

        /// <summary>
        /// Only stores the aggregator; the commands stay null until ShowWindow calls InitCommand.
        /// </summary>
        public TakeAwayOrderInfoByInProgressWinViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// Runs on every ShowWindow. It builds fresh commands and a fresh cancel-reason popup each
        /// time, which matters because Close sets HallOrderCancelReasonViewModel to null.
        /// </summary>
        private void InitCommand()
        {
            CancelOrderCommand = new RelayCommand(DoCancelOrderCommand);

            FengniaoCommand = new RelayCommand(DoFengniaoCommand);
            ChangeConsumeCommand = new RelayCommand(DoChangeConsumeCommand);
            CheckOutCommand = new RelayCommand(DoCheckOutCommand);
            CancelFengniaoCommand = new RelayCommand(DoCancelFengniaoCommand);

            HallOrderCancelReasonViewModel = new HallOrderCancelReasonViewModel(this._eventAggregator) { WindowUri = new Uri("QUADETRA.Modules.OrderManagement;component/View/HallOrderCancelReasonWin.xaml", UriKind.RelativeOrAbsolute) };
            // Removing the handler before adding it means the close handler is attached to this
            // instance only once.
            HallOrderCancelReasonViewModel.Evt_Close -= HallOrderCancelReasonViewModel_Evt_Close;
            HallOrderCancelReasonViewModel.Evt_Close += HallOrderCancelReasonViewModel_Evt_Close;
        }

        public void ShowWindow(int orderID, string serverOrderId = "")
        {
            InitCommand();
            _strOrderId = orderID.ToString();
            _serverOrderId = serverOrderId;
            // A new, empty target for the mapping in RequestCallback, so the previous order's
            // details are not what the view holds while the new request is pending.
            RespondOrderInformationByTakeAwayDTOViewModel = new DtoMapDtoModel.RespondOrderInformationByTakeAwayDTOViewModel();
           

            // Reset here; only the open-platform branch below turns the status line back on.
            ShowCheckoutStatus = Visibility.Collapsed;

            // The load is asynchronous, so the button layout chosen below does not wait for the
            // order details.
            LoadInformation(orderID);

            // As used below: Item1 is the source, Item2 the delivery type, Item3 the courier
            // status and Item4 the distribution price.
            Tuple<string, string, int, decimal> tp = new OrderMgtService().GetOrderDeliverType(orderID);
            _comeFrom = tp.Item1.ToLower();
            // Cleared before the branches so a courier flag left over from an earlier order does
            // not carry into this one.
            _isUsingFengniao = false;

            // Source "pc" gets checkout, cancel and change-consumption, with no courier buttons.
            if (_comeFrom == "pc")
            {
                ShowNormalButtons = Visibility.Visible;
                ShowChangeConsume = Visibility.Visible;
                ShowFengniao = Visibility.Collapsed;
                ShowCancelFengniao = Visibility.Collapsed;
            }
            else if (_comeFrom == "small_program" || _comeFrom == "mobile")
            {
                // Change-consumption is never offered here. The courier buttons depend on
                // FengNiaoEnabled and a positive distribution price; for example, enabled with
                // price 5 and type "fn" gives the courier layout, while a price of 0 gives the
                // plain checkout and cancel layout.
                ShowChangeConsume = Visibility.Collapsed;

                decimal distributePrice = tp.Item4;
                if (SystemValue.FengNiaoEnabled && distributePrice > 0)
                {
                    string deliverType = tp.Item2;
                    if (deliverType == "fn")
                    {
                        _isUsingFengniao = true;
                        int fnStatus = tp.Item3;

                        // On courier delivery only checkout stays among the normal buttons; order
                        // cancel is hidden and the cancel-delivery button takes its place.
                        ShowCheckout = Visibility.Visible;
                        ShowCancel = Visibility.Collapsed;
                        ShowFengniao = Visibility.Collapsed;
                        // Courier status 4 hides the cancel-delivery button; any other status
                        // shows it.
                        ShowCancelFengniao = fnStatus == 4 ? Visibility.Collapsed : Visibility.Visible;
                    }
                    else
                    {
                        // Courier delivery is available but not yet used, so the apply button is
                        // offered next to checkout and cancel.
                        ShowNormalButtons = Visibility.Visible;
                        ShowFengniao = Visibility.Visible;
                        ShowCancelFengniao = Visibility.Collapsed;
                    }
                }
                else
                {
                    // Courier delivery is disabled, or the order has no positive distribution
                    // price.
                    ShowNormalButtons = Visibility.Visible;
                    ShowFengniao = Visibility.Collapsed;
                    ShowCancelFengniao = Visibility.Collapsed;
                }
            }
            else if (_comeFrom == "ele" || _comeFrom == "meituan" || _comeFrom == "baidu")
            {
                // Open-platform sources show the status line that QueryOpenPlatformStatus fills in
                // later; change-consumption is hidden.
                ShowCheckoutStatus = Visibility.Visible;
                ShowNormalButtons = Visibility.Visible;
                ShowChangeConsume = Visibility.Collapsed;
                ShowFengniao = Visibility.Collapsed;
                ShowCancelFengniao = Visibility.Collapsed;
            }
            else
            {
                // Any other source gets the same layout as "pc".
                ShowNormalButtons = Visibility.Visible;
                ShowChangeConsume = Visibility.Visible;
                ShowFengniao = Visibility.Collapsed;
                ShowCancelFengniao = Visibility.Collapsed;
            }

            // Set last, after every visibility flag, so the popup opens with its final layout.
            IsShowing = true;
        }

        /// <summary>
        /// Runs on the Rx default scheduler: it queries the courier status and, on 3, publishes
        /// FengNiaoCheckoutRequest with the local order id and an empty pay type. Any exception,
        /// including a failed int.Parse of either id, is logged and not rethrown.
        /// </summary>
        private void CheckoutIfDeliverOver()
        {
            Observable.Start(()=>{
                try
                {
                    int fnStatus = GetFengniaoStatus(int.Parse(_serverOrderId));
                    if (fnStatus == 3)
                    {
                        FengNiaoPushMsg msg = new FengNiaoPushMsg()
                        {
                            LocalOrderId = int.Parse(_strOrderId),
                            PayType =""
                        };
                        _eventAggregator.GetEvent<FengNiaoCheckoutRequest>().Publish(msg);
                    }
                }
                catch(Exception e)
                {
                    SysLogsManager.Instance.AddLogs("CheckoutIfDeliverOver" + e.Message);
                }
            });

        }

        /// <summary>
        /// The platform comes from the static flags on OrderManagementMainViewModel, not from
        /// _comeFrom, and the first set flag wins in the order MeidaChecked, ElemeChecked,
        /// BaiduChecked. Only the BaiduChecked branch checks the order out from here.
        /// </summary>
        private void QueryOpenPlatformStatus(string serverOrderId)
        {
            if (OrderManagementMainViewModel.MeidaChecked)
            {
                GetMeituanOrderComplete(serverOrderId);
            }
            else if (OrderManagementMainViewModel.ElemeChecked)
            {
                GetElemeOrderComplete(serverOrderId);
            }
            else if (OrderManagementMainViewModel.BaiduChecked)
            {
                // GetBaiduOrderComplete returns false on any failure, so errors also show the
                // not-completed text.
                if (!GetBaiduOrderComplete(serverOrderId))
                {
                    OpenPlatformStatus = "订单未完成";
                }
                else
                {
                    // The checkout call is synchronous, so the completed text and the list refresh
                    // come only after the checkout request returns.
                    CheckoutOpenPlatformOrder(serverOrderId);
                    OpenPlatformStatus = "订单已完成，关闭窗口后订单自动完成本地结账";
                    _eventAggregator.GetEvent<RefreshBaiduOrderList>().Publish(true);
                }
            }
        }
        /// <summary>
        /// 等待外卖单结账完成当此外卖结账
        /// </summary>
        /// <param name="server_order_id"></param>
        private void CheckoutOpenPlatformOrder(string server_order_id)
        {
            // Defaults for the pay type id and source tag; the ElemeChecked and MeidaChecked
            // branches overwrite both.
            int customPayId = 0;
            string from = "ele";

            if (OrderManagementMainViewModel.ElemeChecked)
            {
                // 0 means the pay type has not been looked up yet, and the result is cached in
                // SystemValue. A lookup that returns 0 is retried on the next call, while a
                // negative result stays cached and stops every later call at the check below.
                if (SystemValue.ElemePayTypeId == 0)
                {
                    SystemValue.ElemePayTypeId = PayTypeService.GetThirdpartPayTypeId("饿了么外卖");
                }

                // Without a pay type the method only logs and returns; the user is not told.
                if (SystemValue.ElemePayTypeId <= 0)
                {
                    SysLogsManager.Instance.AddLogs("后台缺乏饿了么外卖系统级结账方式，或者尚未同步到本地");
                    return;
                }

                customPayId = SystemValue.ElemePayTypeId;
                from = "ele";
            }
            else if (OrderManagementMainViewModel.MeidaChecked)
            {
                // Same lookup and caching as the ElemeChecked branch, cached in MeituanPayTypeId.
                if (SystemValue.MeituanPayTypeId == 0)
                {
                    SystemValue.MeituanPayTypeId = PayTypeService.GetThirdpartPayTypeId("美团外卖");
                }

                if (SystemValue.MeituanPayTypeId <= 0)
                {
                    SysLogsManager.Instance.AddLogs("后台缺乏美团外卖系统级结账方式，或者尚未同步到本地");
                    return;
                }

                customPayId = SystemValue.MeituanPayTypeId;
                from = "meituan";
            }
            else if (OrderManagementMainViewModel.BaiduChecked)
            {

            }

            // A null result means no local order matched the server id; the method then returns
            // without logging.
            OrderInfoWithPrice price = OrderService.GetCOrderIdAndPrice(server_order_id);
            if (price == null)
                return;

            string takeOutCheckoutUrlPath = UrlPathInfo.Instance.ScreenTakeawayCheckoutOnCheckoutClick;
            // Builds the checkout query: the local id from price.Id, a custom pay type, zero wipe
            // and real price, clearSeat=1 and every discount flag off. For example, with price.Id
            // 57, pay type 12 and from "meituan" it starts
            // "order_id=57&seat_id=&invoice=0&wipePrice=0&realPrice=0&customPayId=12" and ends
            // "&from=meituan".
            string args = string.Format("order_id={0}&seat_id=&invoice=0&wipePrice=0&realPrice=0&customPayId={1}", price.Id, customPayId);
            args += string.Format("&checkType=custom&privilegeBeans=&clearSeat=1", price.Id);
            args += string.Format("&debts_mark=&debts_mobile=&debts_name=&is_use_cash_coupon=F", price.Id);
            args += string.Format("&is_use_member=F&is_use_privilege_beans=F&is_use_voucher=F&from={0}", from);

            // Synchronous request; here it runs on the background task that RequestCallback
            // starts, not on the UI thread.
            JObject checkoutObj = HttpBaseHelper.Instance.GetRequestJObjectSync(takeOutCheckoutUrlPath, args);
            // When result is false, the server message is both logged and shown to the user.
            if (!(bool)checkoutObj["result"])
            {
                string msg = checkoutObj["msg"].ToString();
                SysLogsManager.Instance.AddLogs("自动结账失败：" + msg);
                HttpBaseHelper.Instance.ShowMessage("结账失败：" + msg, "提示");
            }
        }

        /// <summary>
        /// Queries the cloud for the platform status and maps each code to display text and a local
        /// takeaway active state: "4" gives received and "2", "8" and "6" both give "5", "9"
        /// cancels locally and sets "1". Any other code shows its raw value. An empty or failed
        /// answer, or an exception, logs and shows the not-completed text.
        /// </summary>
        private void GetMeituanOrderComplete(string meidaServerOrderId)
        {
            try
            {
                // Token, device GUID and server order id; every cloud query in this class sends
                // the same three fields.
                string paras = string.Format("token={0}&device_sid={1}&order_id={2}",
                    LorveZo.Tool.Config.SystemValue.Token,
                    LorveZo.Tool.Config.ConfigManager.Instance.Config.GUID, meidaServerOrderId);

                // An empty CloudIp falls back to a fixed default host.
                string tempIp = (string.IsNullOrEmpty(GlobalConfig.Instance.CloudIp)) ?
                    "https://cloudapi.example" : GlobalConfig.Instance.CloudIp;
                string url = string.Format("{0}/{1}", tempIp, UrlPathInfo.Instance.QueryMeituanStatus);
                JObject mResutObj = HttpBaseHelper.Instance.GetRequestJObjectSync(url, paras);

                // The response is reserialized to text and read into the typed status model.
                OpenPlatformStatusQuery statusQuery = JsonConvert.DeserializeObject<OpenPlatformStatusQuery>(mResutObj.ToString());

                if (statusQuery != null && statusQuery.Data != null && !string.IsNullOrEmpty(statusQuery.Data.Status))
                {
                    if (statusQuery.Data.Status.Equals("4"))
                    {
                        OpenPlatformStatus = "订单已接收";
                        OrderService.UpdateTakeawayActive(meidaServerOrderId, "2");
                    }
                    else if (statusQuery.Data.Status.Equals("8"))
                    {
                        OpenPlatformStatus = "订单已完成";
                        OrderService.UpdateTakeawayActive(meidaServerOrderId, "5");
                    }
                    else if (statusQuery.Data.Status.Equals("6"))
                    {
                        OpenPlatformStatus = "订单已配送";
                        OrderService.UpdateTakeawayActive(meidaServerOrderId, "5");
                    }
                    else if (statusQuery.Data.Status.Equals("9"))
                    {
                        OpenPlatformStatus = "订单已取消";
                        // The local order is cancelled through the cancel-takeaway request before
                        // the active state is set to "1"; after that every action button is
                        // hidden.
                        CancelLocalOrder(meidaServerOrderId, "美团订单被取消", "meituan");
                        OrderService.UpdateTakeawayActive(meidaServerOrderId, "1");

                        ShowCheckout = Visibility.Collapsed;
                        ShowCancel = Visibility.Collapsed;
                        ShowFengniao = Visibility.Collapsed;
                        ShowCancelFengniao = Visibility.Collapsed;
                    }
                    else
                    {
                        OpenPlatformStatus = string.Format("未知状态: {0}", statusQuery.Data.Status);
                    }

                    // The list refresh goes out for every status that was read, including unknown
                    // ones, but not when the query fails.
                    _eventAggregator.GetEvent<RefreshMeituanOrderList>().Publish(true);
                }
                else
                {
                    SysLogsManager.Instance.AddLogs("meituan状态查询失败，返回值：" + mResutObj.ToString());
                    OpenPlatformStatus = "订单未完成";
                }
            }
            catch(Exception ex)
            {
                SysLogsManager.Instance.AddLogs("GetMeituanOrderComplete状态查询失败：" + ex.Message);
                OpenPlatformStatus = "订单未完成";
            }
        }

        /// <summary>
        /// Same flow as GetMeituanOrderComplete with text codes: "valid" is received, "settled" is
        /// completed, and both "invalid" and "refunding" cancel the local order.
        /// </summary>
        private void GetElemeOrderComplete(string elemeServerOrderId)
        {
            try
            {
                string paras = string.Format("token={0}&device_sid={1}&order_id={2}",
                    LorveZo.Tool.Config.SystemValue.Token,
                    LorveZo.Tool.Config.ConfigManager.Instance.Config.GUID, elemeServerOrderId);

                string tempIp = (string.IsNullOrEmpty(GlobalConfig.Instance.CloudIp)) ?
                    "https://cloudapi.example" : GlobalConfig.Instance.CloudIp;
                string url = string.Format("{0}/{1}", tempIp, UrlPathInfo.Instance.QueryElemeStatus);
                JObject mResutObj = HttpBaseHelper.Instance.GetRequestJObjectSync(url, paras);

                OpenPlatformStatusQuery statusQuery = JsonConvert.DeserializeObject<OpenPlatformStatusQuery>(mResutObj.ToString());

                if (statusQuery != null && statusQuery.Data != null && !string.IsNullOrEmpty(statusQuery.Data.Status))
                {
                    if (statusQuery.Data.Status.Equals("valid"))
                    {
                        OpenPlatformStatus = "订单已接收";
                        OrderService.UpdateTakeawayActive(elemeServerOrderId, "2");
                    }
                    else if (statusQuery.Data.Status.Equals("settled"))
                    {
                        OpenPlatformStatus = "订单已完成";
                        OrderService.UpdateTakeawayActive(elemeServerOrderId, "5");
                    }
                    else if (statusQuery.Data.Status.Equals("invalid")||statusQuery.Data.Status.Equals("refunding"))
                    {
                        OpenPlatformStatus = "订单已取消";
                        CancelLocalOrder(elemeServerOrderId, "饿了么订单被取消", "ele");
                        OrderService.UpdateTakeawayActive(elemeServerOrderId, "1");

                        ShowCheckout = Visibility.Collapsed;
                        ShowCancel = Visibility.Collapsed;
                        ShowFengniao = Visibility.Collapsed;
                        ShowCancelFengniao = Visibility.Collapsed;
                    }
                    else
                    {
                        OpenPlatformStatus = string.Format("未知状态: {0}", statusQuery.Data.Status);
                    }

                    _eventAggregator.GetEvent<RefreshElemeOrderList>().Publish(true);
                }
                else
                {
                    SysLogsManager.Instance.AddLogs("eleme状态查询失败，返回值：" + mResutObj.ToString());
                    OpenPlatformStatus = "订单未完成";
                }
            }
            catch(Exception ex)
            {
                SysLogsManager.Instance.AddLogs("GetElemeOrderComplete状态查询失败：" + ex.Message);
                OpenPlatformStatus = "订单未完成";
            }
        }

        /// <summary>
        /// Returns true only for status "10" or "valid". Any other status or missing data is logged
        /// and returns false; an exception also returns false but is not logged.
        /// </summary>
        private bool GetBaiduOrderComplete(string baiduServerOrderId)
        {
            try
            {
                string paras = string.Format("token={0}&device_sid={1}&order_id={2}",
                    LorveZo.Tool.Config.SystemValue.Token,
                    LorveZo.Tool.Config.ConfigManager.Instance.Config.GUID, baiduServerOrderId);

                string tempIp = (string.IsNullOrEmpty(GlobalConfig.Instance.CloudIp)) ?
                    "https://cloudapi.example" : GlobalConfig.Instance.CloudIp;
                string url = string.Format("{0}/{1}", tempIp, UrlPathInfo.Instance.QueryBaiduStatus);
                JObject mResutObj = HttpBaseHelper.Instance.GetRequestJObjectSync(url, paras);

                OpenPlatformStatusQuery statusQuery = JsonConvert.DeserializeObject<OpenPlatformStatusQuery>(mResutObj.ToString());

                if (statusQuery != null && statusQuery.Data != null && !string.IsNullOrEmpty(statusQuery.Data.Status)
                    && (statusQuery.Data.Status.Equals("10") || statusQuery.Data.Status.Equals("valid")))
                {
                    return true;
                }

                SysLogsManager.Instance.AddLogs("baidu状态查询失败，返回值：" + mResutObj.ToString());
                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 取消云端订单后取消本地订单
        /// </summary>
        private void CancelLocalOrder(string serverCOrderId, string cancelReasonStr, string orderFrom)
        {
            // Resolves the local order id from the server id and source tag, sends the cancel
            // reason as serialized JSON and ignores the response.
            string localCOrderId = OrderService.GetCOrderId(serverCOrderId, orderFrom);
            RequestTakeAwayOrderInfoCancelReasonDTO dto = new RequestTakeAwayOrderInfoCancelReasonDTO();
            dto.CancelReason = cancelReasonStr;
            dto.OrderID = localCOrderId;
            string requestArgs = SingleJsonConvertHelper.Instance.ConvertToString<RequestTakeAwayOrderInfoCancelReasonDTO>(dto);

            string cancelTakeAwayOrderInfoUrlPath = UrlPathInfo.Instance.ScreenOrderConsoleOnCancelTakeawayOrderClick;

            HttpBaseHelper.Instance.GetRequestJObjectSync(cancelTakeAwayOrderInfoUrlPath, requestArgs);
        }

        #region public

        /// <summary>
        /// Raised on close, before checkout and after courier delivery changes, so the owner can
        /// reload its order list.
        /// </summary>
        public event Action Evt_Refresh;

        /// <summary>
        /// Cancel-reason popup, recreated in InitCommand and released in Close.
        /// </summary>
        public HallOrderCancelReasonViewModel HallOrderCancelReasonViewModel
        {
            get;
            set;
        }


        /// <summary>
        /// Bound order details. ShowWindow replaces the instance, and RequestCallback maps the
        /// server DTO into it.
        /// </summary>
        public RespondOrderInformationByTakeAwayDTOViewModel RespondOrderInformationByTakeAwayDTOViewModel
        {
            get;
            set;
        }
        /// <summary>
        /// 取消订单
        /// </summary>
        public ICommand CancelOrderCommand
        {
            get;
            set;
        }
        /// <summary>
        /// 蜂鸟
        /// </summary>
        public ICommand FengniaoCommand
        {
            get;
            set;
        }
        /// <summary>
        /// 更改消费
        /// </summary>
        public ICommand ChangeConsumeCommand
        {
            get;
            set;
        }
        /// <summary>
        /// 取餐结账
        /// </summary>
        public ICommand CheckOutCommand { get; set; }

        public ICommand CancelFengniaoCommand { get; set; }
 

        #endregion


        /// <summary>
        /// Reached only through the cancel-reason popup's close event. It refreshes the owner,
        /// drops the popup and hides this window.
        /// </summary>
        private void Close()
        {
            if (Evt_Refresh != null)
            {
                Evt_Refresh();
            }
            this.HallOrderCancelReasonViewModel = null;
            IsShowing = false;
        }

        private void HallOrderCancelReasonViewModel_Evt_Close()
        {
            Close();
        }


    

        #region "蜂鸟配送"

        /// <summary>
        /// On success it records delivery type "fn" locally and refreshes the owner; on failure it
        /// shows the server message.
        /// </summary>
        private void FengniaoAddReqCallback(JObject resultObj)
        {
            try
            {
                if ((bool)resultObj["result"])
                {
                    OrderService.ChangeTakeawayDeliverType(_strOrderId, "fn");

                    if (Evt_Refresh != null) Evt_Refresh();
                }
                else
                {
                    HttpBaseHelper.Instance.ShowMessage(resultObj["msg"].ToString(), "错误提示");
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Mirrors FengniaoAddReqCallback but records delivery type "custom".
        /// </summary>
        private void FengniaoCancelReqCallback(JObject resultObj)
        {
            try
            {
                if ((bool)resultObj["result"])
                {
                    OrderService.ChangeTakeawayDeliverType(_strOrderId, "custom");

                    if (Evt_Refresh != null) Evt_Refresh();
                }
                else
                {
                    HttpBaseHelper.Instance.ShowMessage(resultObj["msg"].ToString(), "错误提示");
                }
            }
            catch
            {
                throw;
            }
        }

        private void DoCheckOutCommand()
        {
            //为了解决：结账时订单正在处理，然后订单被主界面刷新了，导致订单被操作，加了这个操作
            SendMainUCRefresh();
            // CheckOutView can still stop on one of its checks; the owner has already been
            // refreshed by then.
            CheckOutView();
        }

        /// <summary>
        /// 结账
        /// </summary>
        private void CheckOutView()
        {
            // The checks run in order (CanCheckout, then order age, then courier status), and each
            // failure shows a message and leaves the popup open.
            string msg;
            OrderMgtService service = new OrderMgtService();
            if (!service.CanCheckout(_strOrderId, out msg))
            {
                HttpBaseHelper.Instance.ShowMessage(msg, "提示");
                return;
            }

            //超过3天的订单不能结账
            if (OrderService.IsOrderExceeds3Days(RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.Created))
            {
                HttpBaseHelper.Instance.ShowMessage("超过3天的订单不能结账，请取消后重新下单", "提示");
                return;
            }

            if (_isUsingFengniao)
            {
                // Only status 3 allows checkout. A failed query returns 0 after showing its own
                // message, and an unreadable status returns -1, so both block as well.
                int fnStatus = GetFengniaoStatus(int.Parse(_serverOrderId));
                if (fnStatus != 3)
                {
                    HttpBaseHelper.Instance.ShowMessage("订单蜂鸟配送未完成，不能结账", "提示");
                    return;
                }
            }

            // The popup is hidden first; the full-screen checkout view then gets the local id, an
            // empty second slot, the takeaway checkout type and the contact phone.
            IsShowing = false;
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowFullScreenCheckOutView"));
            string[] param = { _strOrderId, string.Empty, CheckoutEnum.takeaway.ToString(), RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.ContectPhone };
            _eventAggregator.GetEvent<TakeoutCheckoutMessageEvent>().Publish(param);
        }
        private void SendMainUCRefresh()
        {
            if (Evt_Refresh != null) Evt_Refresh();
        }


        /// <summary>
        /// 更改消费
        /// </summary>
        private void DoChangeConsumeCommand()
        {
            // The popup closes before the age check, so it is hidden even when the change is
            // refused.
            IsShowing = false;

            //超过3天的订单不能更改消费
            if (OrderService.IsOrderExceeds3Days(RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.Created))
            {
                HttpBaseHelper.Instance.ShowMessage("超过3天的订单不能更改消费，请取消后重新下单", "提示");
                return;
            }

            // order_id in MessageData tells the take-out view which order to open.
            WpfClientMessageEventArg messageArg = new WpfClientMessageEventArg("ShowTakeOutView");
            messageArg.MessageData.order_id = _strOrderId;
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(messageArg);
        }

        /// <summary>
        /// 申请蜂鸟配送
        /// </summary>
        private void DoFengniaoCommand()
        {
            // When courier delivery is disabled the command returns without a message.
            if (SystemValue.FengNiaoEnabled == false) return;

            if (new MessageBoxService().Show("确定使用蜂鸟配送?", "提示", System.Windows.MessageBoxButton.YesNo) != System.Windows.MessageBoxResult.Yes)
            {
                return;
            }

            // The busy overlay goes up before the thread starts; AddFengniaoThread clears it on
            // both its success and failure paths.
            WaitMessage = "正在申请蜂鸟配送";
            IsSaving = true;
            // The synchronous cloud call runs on its own background thread, so the caller is not
            // blocked and the thread does not keep the process alive.
            Thread thread = new Thread(new ThreadStart(AddFengniaoThread));
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Applies for courier delivery. On failure it logs, shows the message and clears busy. On
        /// success it switches to the courier layout, then asks the local server asynchronously to
        /// change the active state, and FengniaoAddReqCallback records the delivery type.
        /// </summary>
        private void AddFengniaoThread()
        {
            string paras = string.Format("token={0}&device_sid={1}&order_id={2}",
                LorveZo.Tool.Config.SystemValue.Token,
                LorveZo.Tool.Config.ConfigManager.Instance.Config.GUID, _serverOrderId);

            string tempIp = (string.IsNullOrEmpty(GlobalConfig.Instance.CloudIp)) ?
                "https://cloudapi.example" : GlobalConfig.Instance.CloudIp;
            string applyfnUrl = string.Format("{0}/{1}", tempIp, UrlPathInfo.Instance.ApplyFengNiaoDistribute);

            JObject requestResult = HttpBaseHelper.Instance.GetRequestJObjectSync(applyfnUrl, paras);

            string msg;
            // CheckJsonResult fills msg with the server's reason when the result is not
            // successful.
            if (!SingleJsonConvertHelper.Instance.CheckJsonResult(requestResult, out msg))
            {
                SysLogsManager.Instance.AddLogs("AddFengniaoThread: " + requestResult.ToString());
                HttpBaseHelper.Instance.ShowMessage(msg, "提示");

                IsSaving = false;

                return;
            }

            IsSaving = false;

            HttpBaseHelper.Instance.ShowMessage("订单已递交蜂鸟配送", "提示");

            // Same layout as the "fn" branch of ShowWindow with the cancel-delivery button shown.
            ShowCheckout = Visibility.Visible;
            ShowCancel = Visibility.Collapsed;
            ShowFengniao = Visibility.Collapsed;
            ShowCancelFengniao = Visibility.Visible;
            _isUsingFengniao = true;

            // 6 已配送
            string fnArgs = string.Format("id={0}&active_arr={1}&is_print=0", _strOrderId, 6);
            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenOrderConsoleOnChangeTakeawayActiveClick, fnArgs, FengniaoAddReqCallback);
        }

        /// <summary>
        /// Nothing happens without a server id. The local distribute-log status decides the path:
        /// the grouped values cancel online, 5 reverts only locally, 2, 3 and 4 show why cancelling
        /// is refused, and anything else shows a generic failure.
        /// </summary>
        private void DoCancelFengniaoCommand()
        {
            if (!string.IsNullOrEmpty(_serverOrderId))
            {
                //先检查是否可以取消，查本地的派送状态
                int dbStatus = FengNiaoService.GetDistributeLogStatus(int.Parse(_serverOrderId));
                switch (dbStatus)
                {
                    case -1:
                    case 0:
                    case 1:
                    case 20:
                    case 80:                        
                        WaitMessage = "正在取消蜂鸟配送";
                        IsSaving = true;
                        Thread thread = new Thread(new ThreadStart(CancelFengniaoOnline));
                        thread.IsBackground = true;
                        thread.Start();
                        break;
                    case 2:
                        HttpBaseHelper.Instance.ShowMessage("订单已在配送，不能取消配送", "提示"); break;
                    case 3:
                        HttpBaseHelper.Instance.ShowMessage("订单已完成，不能取消配送", "提示"); break;
                    case 4:
                        HttpBaseHelper.Instance.ShowMessage("该订单已取消", "提示"); break;
                    case 5:
                        // Status 5 skips the cloud call and reverts the order to self delivery
                        // locally.
                        CancelFengniaoLocal();
                        HttpBaseHelper.Instance.ShowMessage("已转为自配送", "提示");
                        break;

                    default:
                        HttpBaseHelper.Instance.ShowMessage("配送系统异常，取消配送失败", "提示"); break;
                }
            }
        }

        /// <summary>
        /// 取消在线订单
        /// </summary>
        private void CancelFengniaoOnline()
        {
            //取消订单的原因，1订单超时无人接单 3没人取货 0其它
            string paras = string.Format("token={0}&device_sid={1}&order_id={2}&cancel_code=0&cancel_reson='商家取消蜂鸟配送'",
                LorveZo.Tool.Config.SystemValue.Token,
                LorveZo.Tool.Config.ConfigManager.Instance.Config.GUID, _serverOrderId);

            // Local state is reverted only after the cloud accepts the cancel; on failure the
            // courier layout and _isUsingFengniao stay as they were.
            string tempIp = (string.IsNullOrEmpty(GlobalConfig.Instance.CloudIp)) ?
                "https://cloudapi.example" : GlobalConfig.Instance.CloudIp;
            string cancelfnUrl = string.Format("{0}/{1}", tempIp, UrlPathInfo.Instance.CancelFengniaoDistribute);

            JObject requestResult = HttpBaseHelper.Instance.GetRequestJObjectSync(cancelfnUrl, paras);

            string msg;
            if (!SingleJsonConvertHelper.Instance.CheckJsonResult(requestResult, out msg))
            {
                SysLogsManager.Instance.AddLogs("CancelFengniaoOnline: " + requestResult.ToString());
                HttpBaseHelper.Instance.ShowMessage(msg, "提示");

                IsSaving = false;

                return;
            }

            // The local revert runs before busy is cleared and the confirmation is shown.
            CancelFengniaoLocal();

            IsSaving = false;

            HttpBaseHelper.Instance.ShowMessage("已取消蜂鸟配送", "提示");
        }

        /// <summary>
        /// Sends the active-state change asynchronously, with FengniaoCancelReqCallback recording
        /// delivery type "custom", then publishes a list refresh. The buttons switch back to the
        /// normal layout plus apply right away, without waiting for that callback.
        /// </summary>
        private void CancelFengniaoLocal()
        {
            // 没人接单，云端调用此接口的时候引起的取消
            string fnArgs = string.Format("id={0}&active_arr={1}&is_print=0", _strOrderId, 2);
            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenOrderConsoleOnChangeTakeawayActiveClick, fnArgs, FengniaoCancelReqCallback);
            _eventAggregator.GetEvent<FengNiaoRefreshOrderList>().Publish(true);

            ShowNormalButtons = Visibility.Visible;
            ShowFengniao = Visibility.Visible;
            ShowCancelFengniao = Visibility.Collapsed;
            _isUsingFengniao = false;
        }

        /// <summary>
        /// 查询蜂鸟配送状态
        /// </summary>
        /// <param name="serverOrderId">递交配送返回的云端订单ID</param>
        /// <returns></returns>
        private int GetFengniaoStatus(int serverOrderId)
        {
            // Returns 0 when the response check fails (after showing the message), -1 when
            // data.order_status is missing or not an integer, and otherwise the parsed status;
            // callers treat only 3 as finished.
            string paras = string.Format("token={0}&device_sid={1}&order_id={2}",
                LorveZo.Tool.Config.SystemValue.Token,
                LorveZo.Tool.Config.ConfigManager.Instance.Config.GUID, _serverOrderId);

            string tempIp = (string.IsNullOrEmpty(GlobalConfig.Instance.CloudIp)) ?
                "https://cloudapi.example" : GlobalConfig.Instance.CloudIp;
            string statusfnUrl = string.Format("{0}/{1}", tempIp, UrlPathInfo.Instance.FengNiaoStatusQuery);

            JObject requestResult = HttpBaseHelper.Instance.GetRequestJObjectSync(statusfnUrl, paras);

            string msg;
            if (!SingleJsonConvertHelper.Instance.CheckJsonResult(requestResult, out msg))
            {
                SysLogsManager.Instance.AddLogs("GetFengniaoStatus: " + requestResult);
                HttpBaseHelper.Instance.ShowMessage(msg, "提示");

                return 0;
            }

            try
            {
                return int.Parse(requestResult["data"]["order_status"].ToString());
            }
            catch (Exception)
            {
                return -1;
            }
        }
        #endregion 
        /// <summary>
        /// 取消订单
        /// </summary>
        private void DoCancelOrderCommand()
        {
            // A denied authorization runs the empty action, so nothing happens.
            Action success = CancelOrderOperation;
            Action fail = () => { };
            // CancelOrderOperation runs only when the "ywcddck" order privilege check passes.
            UserPrivilege.ValidateAuth(LorveZo.SqlServiceHelper.Services.PrivilegeGroup.OrderPrivilege, "ywcddck", success, fail);

            // Read after the call, so the view binds whatever authorization popup ValidateAuth
            // prepared.
            AuthViewModel = UserPrivilege.AuthViewModel;
        }

        /// <summary>
        /// 取消订单操作
        /// </summary>
        private void CancelOrderOperation()
        {
            // For open-platform orders the cancel popup opens only when ThirdpartId parses as a
            // long; otherwise the command does nothing. Other orders open it with zero arguments
            // and then clear the "33" open-price record.
            if (OrderManagementMainViewModel.ElemeChecked || OrderManagementMainViewModel.MeidaChecked || OrderManagementMainViewModel.BaiduChecked)
            {
                long dId;
                bool result = long.TryParse(RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.ThirdpartId, out dId);
                if (result)
                {
                    HallOrderCancelReasonViewModel.ShowWindow(string.Empty, RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.OrderID, true,
                        SystemValue.IsSnackUser, 2, dId);
                }
            }
            else
            {
                HallOrderCancelReasonViewModel.ShowWindow(string.Empty, RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.OrderID, true, false, 0, 0);
                PayRecordsService.CleanOpenPriceRecord("33");
            }            
        }
        /// <summary>
        /// 获取信息-默认视图
        /// </summary>
        private void LoadInformation(int orderID)
        {
            // The details come back through RequestCallback.
            string paras = string.Format("id={0}", orderID);
            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenOrderConsoleOnTakeawayOrderViewClick, paras, RequestCallback);
        }

        /// <summary>
        /// 请求回调
        /// </summary>
        /// <param name="resultObj"></param>
        private void RequestCallback(JObject resultObj)
        {
            // Fills in derived amounts, maps the DTO into the bound view model and then starts the
            // open-platform status query.
            RespondOrderInformationByTakeAwayDTO respondDTO = null;
            bool result = SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult<RespondOrderInformationByTakeAwayDTO>(resultObj, out respondDTO);
            if (result)
            {
                #region"添加小计金额计算"
                // Returning here also skips the status query below, so an order without goods
                // never gets its platform status checked.
                if (respondDTO == null || respondDTO.COrderGoods == null)
                    return;
                foreach (var item in respondDTO.COrderGoods)
                {
                    // Subtotal is quantity × price formatted to two decimals; for example 3 and
                    // 12.5 give "37.50".
                    item.CGoods.SubTotal = (Convert.ToDouble(item.COrderGoodsItems.GoodsNum) * Convert.ToDouble(item.COrderGoodsItems.Price)).ToString("F2");
                }
                // The shown total excludes the takeaway fee, for example "58" minus "8" gives
                // "50". An unparsable fee counts as 0, and an unparsable total is left unchanged.
                if (!string.IsNullOrEmpty(respondDTO.OrderInfo.TotalPrice) && !string.IsNullOrEmpty(respondDTO.OrderInfo.TakeAwayPrice))
                {
                    decimal total = new decimal();
                    decimal takeAway = new decimal();
                    if (decimal.TryParse(respondDTO.OrderInfo.TotalPrice, out total))
                    {
                        decimal.TryParse(respondDTO.OrderInfo.TakeAwayPrice, out takeAway);
                        respondDTO.OrderInfo.TotalPrice = (total - takeAway).ToString();
                    }
                }


                #endregion
                // Maps into the instance created by ShowWindow, so existing bindings see the new
                // values.
                DtoAndViewModelMapper.MapDTOToViewModel(RespondOrderInformationByTakeAwayDTOViewModel, respondDTO);
            }

            // 增加外卖状态查询结果
            if (!string.IsNullOrEmpty(_serverOrderId) && _serverOrderId != "0")
            {
                Observable.Start(() =>
                {
                    QueryOpenPlatformStatus(_serverOrderId);
                });
            }
        }

        public WeightConfirmViewModel WeightConfirm
        {
            get { return _weightConfirm; }
            set
            {
                _weightConfirm = value;
                RaisePropertyChangedEvent("WeightConfirm");
            }
        }

        public string OpenPlatformStatus
        {
            get { return _openPlatformStatus; }
            set { SetProperty(ref _openPlatformStatus, value, () => this.OpenPlatformStatus); }
        }
        /// <summary>
        /// 敬请查看平台状态是否展示
        /// </summary>
        public Visibility ShowCheckoutStatus
        {
            get { return _showCheckoutStatus; }
            set { SetProperty(ref _showCheckoutStatus, value, () => this.ShowCheckoutStatus); }
        }
        public Visibility ShowCancelFengniao
        {
            get { return _showCancelFengniao; }
            set { SetProperty(ref _showCancelFengniao, value, () => this.ShowCancelFengniao); }
        }
        /// <summary>
        /// Bound to the busy overlay; set true before a courier thread starts and false on each of
        /// its exits.
        /// </summary>
        public bool IsSaving
        {
            get { return _isSaving; }
            set
            {
                RaisePropertyChanged(() => this.IsSaving);
                SetProperty(ref _isSaving, value, () => this.IsSaving);
            }
        }

        public string WaitMessage
        {
            get { return _waitMessage; }
            set
            {
                _waitMessage = value;
                RaisePropertyChangedEvent("WaitMessage");
            }
        }

        public Visibility ShowFengniao
        {
            get { return _showFengniao; }
            set
            {
                _showFengniao = value;
                RaisePropertyChangedEvent("ShowFengniao");
            }
        }

        public Visibility ShowChangeConsume
        {
            get { return _showChangeConsume; }
            set
            {
                _showChangeConsume = value;
                RaisePropertyChangedEvent("ShowChangeConsume");
            }
        }
        /// <summary>
        /// Write-only shortcut that sets ShowCheckout and ShowCancel to the same value.
        /// </summary>
        public Visibility ShowNormalButtons
        {
            set
            {
                ShowCheckout = value;
                ShowCancel = value;
            }
        }
        public Visibility ShowCheckout
        {
            get { return _showCheckout; }
            set
            {
                _showCheckout = value;
                RaisePropertyChangedEvent("ShowCheckout");
            }
        }
        public Visibility ShowCancel
        {
            get { return _showCancel; }
            set
            {
                _showCancel = value;
                RaisePropertyChangedEvent("ShowCancel");
            }
        }
    }
}
