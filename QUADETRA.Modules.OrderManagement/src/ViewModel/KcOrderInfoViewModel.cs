/*
 * Shows the details of one order in a popup and lets the cashier act on it. ShowWindow is the
 * entry point: it checks and parses the order ID, sets the layout for the given enumAction,
 * creates an empty detail view model and starts an asynchronous detail request. RequestCallback
 * then fills that view model, totals the payments, builds the coupon text and picks the time value
 * and rollback-button visibility. The commands read the loaded COrderInfo and _orderId, close the
 * popup and either open a child window or publish an event through the shared IEventAggregator.
 */
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using WpfClient.Moudlues.OrderManagement.Model;
using WpfClient.Moudlues.OrderManagement.Service;
using WpfClient.Moudlues.OrderManagement.View;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;
using DtoMapDtoModel;
using WpfClient.Modules.CommonWindow.ViewModel;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace WpfClient.Moudlues.OrderManagement.ViewModel
{
    public class KcOrderInfoViewModel : PopWindowViewModelBase
    {
        public readonly Dictionary<OpenOrderInformationType, string[]> dic_BtnName;

        /// <summary>
        /// Set by ShowWindow and read again in RequestCallback, so the callback chooses the time
        /// value and rollback visibility for the type passed to the latest ShowWindow call.
        /// </summary>
        private enumAction enum_CutWindowType;
        private IEventAggregator eventAggregator;
        /// <summary>
        /// Serial from the list row that was opened; when it is non-empty it replaces the Serial
        /// that comes back in the detail response.
        /// </summary>
        private string _orderSeatNumber = "";
        public PrintInvoiceViewModel PrintInvoiceViewModel
        {
            get; set;
        }

        /// <summary>
        /// Stays 0 until ShowWindow parses a valid ID; rollback checks for 0, and change-consume
        /// sends this integer rather than the string ID in COrderInfo.
        /// </summary>
        private int _orderId = 0;
        public RespondOrderInfomationByKcDTOViewModel RespondOrderInfomationByKcDTOViewModel { get; set; }
        public HallOrderCancelReasonViewModel HallOrderCancelReasonViewModel { get; set; }

        private string _userPayMoney;
        public string UserPayMoney
        {
            get { return _userPayMoney; }
            set
            {
                _userPayMoney = value; RaisePropertyChangedEvent("UserPayMoney");
            }
        }

        private WeightConfirmViewModel _weightConfirm;
        public WeightConfirmViewModel WeightConfirm
        {
            get { return _weightConfirm; }
            set
            {
                _weightConfirm = value; RaisePropertyChangedEvent("WeightConfirm");
            }
        }

        private string _userCouponMoney;
        public string UserCouponMoney
        {
            get { return _userCouponMoney; }
            set
            {
                _userCouponMoney = value; RaisePropertyChangedEvent("UserCouponMoney");
            }
        }

        public HallOrderCancelReasonHaveEarnestViewModel HallOrderCancelReasonHaveEarnestViewModel { get; set; }

        public BackSettleAccountsViewModel BackSettleAccountsViewModel
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike ShowRollBackButton, these raise no change notification; ShowWindow assigns them
        /// before it sets IsShowing to true.
        /// </summary>
        public Visibility ShowButton { get; set; }
        public Visibility HideButton { get; set; }
        public Visibility IsShowCoupon { get; set; }
        private Visibility _showRollBackButton;//回退结账按钮

        public Visibility ShowRollBackButton
        {
            get { return _showRollBackButton; }
            set
            {
                _showRollBackButton = value; RaisePropertyChangedEvent("ShowRollBackButton");
            }
        }
        public int RowHeight { get; set; }
        public string ShowCheckText { get; set; }

        public string ShowOperatorText { get; set; }

        private string showCheckValue;
        public string ShowCheckValue
        {
            get { return showCheckValue; }
            set
            {
                showCheckValue = value;
                RaisePropertyChangedEvent("ShowCheckValue");
            }
        }

        public ICommand BtnClickCommand { get; set; }

        /// <summary>
        /// Raised only from CloseWindow, which runs when the cancel-reason window closes or after
        /// the rollback command.
        /// </summary>
        public event Action Evt_Refresh;

        /// <summary>
        /// The child popups share this event aggregator, and closing the cancel-reason window is
        /// wired to CloseWindow so subscribers to Evt_Refresh are notified. RePrintInvoiceCommand
        /// is created here, and the other commands are created in InitCommand.
        /// </summary>
        [ImportingConstructor]
        public KcOrderInfoViewModel(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
            //cancelOrder
            HallOrderCancelReasonViewModel = new HallOrderCancelReasonViewModel(eventAggregator) { WindowUri = new Uri(@"QUADETRA.Modules.OrderManagement;component/View/HallOrderCancelReasonWin.xaml", UriKind.RelativeOrAbsolute) };
            HallOrderCancelReasonViewModel.Evt_Close += HallOrderCancelReasonViewModel_Evt_Close;
            BackSettleAccountsViewModel = new BackSettleAccountsViewModel(eventAggregator) { WindowUri = new Uri(@"QUADETRA.Modules.OrderManagement;component/View/BackSettleAccountsWin.xaml", UriKind.RelativeOrAbsolute) };
            this.WeightConfirm = new WeightConfirmViewModel(this.eventAggregator) { WindowUri = new Uri(@"QUADETRA.Modules.HallModule;component/View/Checkout/WeightConfirm.xaml", UriKind.RelativeOrAbsolute) };
            RePrintInvoiceCommand = new RelayCommand(DoRePrintInvoiceCommand);
            PrintInvoiceViewModel = new PrintInvoiceViewModel(eventAggregator) { WindowUri = new Uri(@"QUADETRA.CommonWindow;component/View/PrintInvoiceWin.xaml", UriKind.RelativeOrAbsolute) };
            InitCommand();
        }

        public void InitCommand()
        {
            CancelOrderCommand = new RelayCommand(this.DoCancelOrderCommand);
            BtnClickCommand = new RelayCommand(new Action<object>(this.DoBtnClickCommand));
            CheckOutCommand = new RelayCommand(this.DoCheckOutCommand);
            ChangeConsumeCommand = new RelayCommand(this.DoChangeConsumeCommand);
            PrintCommand = new RelayCommand(this.DoPrintCommand);
            ClickRollbackCommand = new RelayCommand(this.DoClickRollbackCommand);
        }

        void HallOrderCancelReasonViewModel_Evt_Close()
        {
            this.CloseWindow();
        }

        /// <summary>
        /// Opens the rollback window only once an order ID has been loaded; in every case it then
        /// hides this popup and raises Evt_Refresh through CloseWindow.
        /// </summary>
        private void DoClickRollbackCommand()
        {
            if (_orderId != 0)
            {
                this.BackSettleAccountsViewModel.ShowWindow(_orderId.ToString(),false);
            }
            this.IsShowing = false;
            HallOrderCancelReasonViewModel_Evt_Close();
        }

        private void DoCancelOrderCommand()
        {
            // Uses the order ID from the detail that RequestCallback loaded; closing the reason
            // window later closes this popup as well.
            HallOrderCancelReasonViewModel.ShowWindow("", this.RespondOrderInfomationByKcDTOViewModel.COrderInfo.OrderId, false, true);
        }

        private void DoCheckOutCommand()
        {
            CheckOutView();
        }

        /// <summary>
        /// Two checks must pass before checkout: the server-side CanCheckout, which supplies its
        /// own message, and the age check on the order's Created time. Only then is the popup
        /// hidden, the full-screen checkout view requested, and the order data published to it.
        /// </summary>
        private void CheckOutView()
        {
            string msg;
            OrderMgtService service = new OrderMgtService();
            if (!service.CanCheckout(RespondOrderInfomationByKcDTOViewModel.COrderInfo.OrderId, out msg))
            {
                HttpBaseHelper.Instance.ShowMessage(msg, "提示");
                return;
            }

            //检查订单时间是否在有效期内
            if (OrderService.IsOrderExceeds3Days(RespondOrderInfomationByKcDTOViewModel.COrderInfo.Created))
            {
                HttpBaseHelper.Instance.ShowMessage("超过3天的订单不能结账，请取消后重新下单", "提示");
                return;
            }

            IsShowing = false;
            eventAggregator.GetEvent<WpfClientMessageEvent>()
                  .Publish(new WpfClientMessageEventArg("ShowFullScreenCheckOutView"));

            // Element 0 is the order ID and element 1 is the name of CheckoutEnum.Kc; the message
            // Type stays empty.
            string[] checkoutData = new string[] { RespondOrderInfomationByKcDTOViewModel.COrderInfo.OrderId, CheckoutEnum.Kc.ToString() };
            SnackCheckoutMessageEvent checkoutEvent = eventAggregator.GetEvent<SnackCheckoutMessageEvent>();
            SnackCheckoutMessageEventArg checkoutArg = new SnackCheckoutMessageEventArg();
            checkoutArg.MessageData.Type = "";
            checkoutArg.MessageData.Data = checkoutData;
            checkoutEvent.Publish(checkoutArg);
        }

        private void DoChangeConsumeCommand()
        {
            // The popup is hidden before the age check, so a refused change only shows the
            // message. Any exception from the check is logged and swallowed, and the flow then
            // carries on as if the order were within the limit.
            IsShowing = false;

            try
            {
                //检查订单时间是否在有效期内
                if (OrderService.IsOrderExceeds3DaysByOrderId(_orderId))
                {
                    HttpBaseHelper.Instance.ShowMessage("超过3天的订单不能更改消费，请取消后重新下单", "提示");
                    return;
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("异常-DoChangeConsumeCommand:" + ex.Message);
            }

            WpfClientMessageEvent messageEvent = this.eventAggregator.GetEvent<WpfClientMessageEvent>();
            WpfClientMessageEventArg ev = new WpfClientMessageEventArg("SnackChangeGoods");
            // Sends the integer _orderId saved by LoadInformation, with Index fixed at 1.
            ev.MessageData.Index = 1;
            ev.MessageData.orderId = _orderId;
            messageEvent.Publish(ev);
        }

        /// <summary>
        /// Posts a print request to the CPrintersManagerCallPrint URL with the
        /// "detailed_order_check" action and no seat. On success it publishes InvokePrintEvent with
        /// true; on failure it shows the returned error message.
        /// </summary>
        private void DoPrintCommand()
        {
            RequestCPrintersManagerCallPrintDTO requestCPrintersManagerCallPrintDTO = new RequestCPrintersManagerCallPrintDTO();
            requestCPrintersManagerCallPrintDTO.Action = "detailed_order_check";
            requestCPrintersManagerCallPrintDTO.OrderId = this.RespondOrderInfomationByKcDTOViewModel.COrderInfo.OrderId;
            requestCPrintersManagerCallPrintDTO.SeatId = "";
            string errorMessage;
            if (requestCPrintersManagerCallPrintDTO.Excute<RequestCPrintersManagerCallPrintDTO>(requestCPrintersManagerCallPrintDTO, out errorMessage, UrlPathInfo.Instance.CPrintersManagerCallPrint))
            {
                this.eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
            }
            else
            {
                HttpBaseHelper.Instance.ShowMessage(errorMessage, "提示");
            }
        }

        /// <summary>
        /// Notifies refresh subscribers before hiding, so they run while the popup is still marked
        /// as showing.
        /// </summary>
        private void CloseWindow()
        {
            if (Evt_Refresh != null)
            {
                Evt_Refresh();
            }
            IsShowing = false;
        }

        private void DoBtnClickCommand(object btnIndex)
        {

        }

        /// <summary>
        /// Saves the ID first so that commands see it even before the response arrives. The request
        /// is asynchronous and returns at once; for ID 1024 the query is "order_id=1024", and the
        /// result is handled in RequestCallback.
        /// </summary>
        private void LoadInformation(int orderID)
        {
            _orderId = orderID;
            string parameters = string.Format("order_id={0}", orderID);
            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.KcDetail, parameters, RequestCallback);
        }

        /// <summary>
        /// Returns silently when the JSON check fails or the response has no goods list, which
        /// leaves the detail view model empty.
        /// </summary>
        private void RequestCallback(JObject resultObj)
        {
            RespondOrderInfomationByKcDTO resultObject;
            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult<RespondOrderInfomationByKcDTO>(resultObj, out resultObject))
            {
                if (resultObject == null || resultObject.COrderGoods == null)
                    return;

                // Sums each PayValue as a double; for example "30.5" and "20" give 50.5, displayed
                // as "50.5". A non-numeric PayValue makes double.Parse throw.
                Double paidMoney = 0;
                DtoAndViewModelMapper.MapDTOToViewModel(RespondOrderInfomationByKcDTOViewModel, resultObject);
                if (!string.IsNullOrEmpty(_orderSeatNumber))
                {
                    RespondOrderInfomationByKcDTOViewModel.COrderInfo.Serial = _orderSeatNumber;
                }
                foreach (var item in RespondOrderInfomationByKcDTOViewModel.COrderInfo.PayInfo)
                {
                    paidMoney += double.Parse(item.PayValue);
                }
                UserPayMoney = paidMoney.ToString();
                RefreshCoupon();
                if (RespondOrderInfomationByKcDTOViewModel == null)
                    return;

                // For 进行中 the order creation time is shown; every other type, 已取消 included, shows
                // CheckTime.
                if (this.enum_CutWindowType == enumAction.进行中)
                {
                    ShowCheckValue = RespondOrderInfomationByKcDTOViewModel.COrderInfo.Created;
                }
                else
                {
                    ShowCheckValue = RespondOrderInfomationByKcDTOViewModel.COrderInfo.CheckTime;
                }

                // Only 已完成 orders can be rolled back.
                if (enum_CutWindowType == enumAction.已完成)
                {
                    ShowRollBackButton = Visibility.Visible;
                }
                else
                {
                    ShowRollBackButton = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// 刷新优惠券
        /// </summary>
        private void RefreshCoupon()
        {
            // Rebuilt from empty on each load. Each discount appends its type, its value and a
            // trailing space. A type starting with "取" that has a non-empty value is shown
            // negated, so a value of "5" appears as -5. A non-numeric value there makes
            // decimal.Parse throw.
            UserCouponMoney = string.Empty;
            if (RespondOrderInfomationByKcDTOViewModel != null && RespondOrderInfomationByKcDTOViewModel.COrderInfo != null && RespondOrderInfomationByKcDTOViewModel.COrderInfo.DisCountInfo != null)
            {
                foreach (var item in RespondOrderInfomationByKcDTOViewModel.COrderInfo.DisCountInfo)
                {
                    if (item.DisCountType.StartsWith("取") && !string.IsNullOrEmpty(item.DisCountValue))
                    {
                        decimal ireal = Decimal.MinusOne * decimal.Parse(item.DisCountValue);
                        UserCouponMoney += string.Format("{0}{1} ", item.DisCountType, ireal);
                    }
                    else
                    {
                        UserCouponMoney += string.Format("{0}{1} ", item.DisCountType, item.DisCountValue);
                    }
                }
            }
        }

        public void ShowWindow(enumAction openType,KcOrderDTOViewModel order)
        {
            // A null order, an empty ID or a non-integer ID returns without changing any state and
            // without showing the popup.
            if (order == null || string.IsNullOrEmpty( order.ID))
            {
                return;
            }
            int orderID;
            if(!int.TryParse(order.ID,out orderID))
            {
                return;
            }
            _orderSeatNumber = order.Serial;
            this.enum_CutWindowType = openType;
            this.ShowOperatorText = "收银员";
            // For 进行中 the action buttons are shown, the row is 110 high, coupons are hidden, the
            // time label is "下单时间" and the operator label is changed to "操作人". Every other type
            // gets row height 160, visible coupons and the "结账时间" label.
            if (openType == enumAction.进行中)
            {
                this.ShowButton = Visibility.Visible;
                this.RowHeight = 110;
                this.IsShowCoupon = Visibility.Collapsed;
                this.ShowCheckText = "下单时间";
                // Only this branch resets rollback visibility; for other types the previous value
                // stays until RequestCallback sets it.
                this.ShowRollBackButton = Visibility.Collapsed;
                this.ShowOperatorText = "操作人";
            }
            else
            {
                this.ShowButton = Visibility.Collapsed;
                this.IsShowCoupon = Visibility.Visible;
                this.RowHeight = 160;
                this.ShowCheckText = "结账时间";
            }
            // Overrides the time label set above, so 已取消 ends with "取消时间" and HideButton
            // collapsed.
            if (openType == enumAction.已取消)
            {
                this.HideButton = Visibility.Collapsed;
                this.ShowCheckText = "取消时间";
            }
            else
            {
                this.HideButton = Visibility.Visible;
            }
            // A fresh instance keeps the previous order's details off the screen; the callback
            // maps into whichever instance is current when it runs.
            this.RespondOrderInfomationByKcDTOViewModel = new RespondOrderInfomationByKcDTOViewModel();
            LoadInformation(orderID);
            // Set after the request starts, so the popup can open before the details arrive.
            this.IsShowing = true;
        }

        private void DoRePrintInvoiceCommand()
        {
            // Hands the order ID, final price and SN to the invoice window, then hides this popup.
            PrintInvoiceViewModel.ShowWindow(RespondOrderInfomationByKcDTOViewModel.COrderInfo.OrderId, RespondOrderInfomationByKcDTOViewModel.COrderInfo.FinalPrice, RespondOrderInfomationByKcDTOViewModel.COrderInfo.SN);
            IsShowing = false;
        }

        public ICommand CancelOrderCommand { get; set; }
        public ICommand CheckOutCommand { get; set; }
        public ICommand ChangeConsumeCommand { get; set; }
        public ICommand PrintCommand { get; set; }
        public ICommand ClickRollbackCommand { get; set; }
        public ICommand RePrintInvoiceCommand { get; set; }
    }
}
