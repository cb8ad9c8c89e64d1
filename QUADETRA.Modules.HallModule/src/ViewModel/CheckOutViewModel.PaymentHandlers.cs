/*
 * Payment handling for the checkout view model. It covers topping up a member's stored balance and
 * re-reading it, repaying an order on account (挂账还款) and writing an operation log, cash checkout,
 * and the two scan-code micro-payments. WeiXinPay and AliPay first pass the CanMobilePay gate,
 * then run a one-second countdown on _waitTime. A background call submits the payment and keeps
 * polling until it succeeds, the user gives up or an error ends it. They share _waitTime,
 * _prePayCode, the BlackOpacityVisible2 overlay and SystemValue.PayingVcodes.
 * OnlinePayExceptionHandle and IsOrderAutoCheckedOut decide, from the cached _tmp* fields, whether
 * an abandoned payment was already settled elsewhere.
 */
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Threading;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.Hall;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.Tool.ViewTool;
using LorveZo.WpfClient.Transport.ClientService;
using WpfClient.Modules.HallModule.View.OrderViewWindow;
using WpfClient.Modules.HallModule.ViewModel.OrderViewWindow;
using LorveZo.SqlServiceHelper.Services;
using Newtonsoft.Json.Linq;
using System.Windows.Controls;
using LorveZo.Tool.Common;
using LorveZo.Service.Core.Helpers;
using LorveZo.SqlServiceHelper.Model;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.ServiceLocation;
using DtoMapDtoModel;
using System.Reactive;
using MiviDor;
using AutoMapper;
using System.Windows.Automation.Peers;
using WpfClient.Modules.HallModule.View;
using System.ComponentModel.DataAnnotations;
using LorveZo.Service.Business;

using PayModel = LorveZo.DataTransportObject.PayModel;
using UrlPath = LorveZo.DataTransportObject.UrlPath;
namespace WpfClient.Modules.HallModule.ViewModel
{
    public sealed partial class CheckOutViewModel : ScViewModelBase, IDisposable
    {
        #region 事件处理

        /// <summary>
        /// Opens the modal recharge window for memberId, then re-reads the member's balance on a
        /// background thread. With rechargeOnly true, that re-read reloads checkout data rather
        /// than publishing a checkout event.
        /// </summary>
        private void RechargeMember(string memberId, bool rechargeOnly = false)
        {
            try
            {
                // The recharge view model is created once and reused by later calls.
                if (RechargeViewModel == null)
                    RechargeViewModel = new RechargeViewModel(_eventAggregator, serviceLocator) { WindowUri = new Uri("QUADETRA.Modules.HallModule;component/View/OrderViewWindow/RechargeWindow.xaml", UriKind.RelativeOrAbsolute) };
                //禁用界面
                _eventAggregator.GetEvent<RechargeEnterEvent>().Publish(true);
                // Both checkout buttons stay disabled while the recharge dialog is open.
                IsOtherCheckoutEnabled = false;
                IsCheckoutEnabled = false;
                RechargeWindow rechargeWindow = serviceLocator.GetInstance<RechargeWindow>();
                rechargeWindow.DataSource.MemberId = memberId;
                rechargeWindow.DataSource.OrderTotalPrice = 0;
                // The window receives the order's final price only when SystemValue.UserType is
                // 16; otherwise it gets 0.
                rechargeWindow.DataSource.OrderFinalPrice = SystemValue.UserType == 16 ? FinalPrice : 0;
                if (RespondCheckOutDTOViewModel != null && RespondCheckOutDTOViewModel.Discount != null)
                {
                    // An empty TotalPrice leaves 0; any other text must parse as a decimal, or the
                    // exception is logged by the catch below.
                    rechargeWindow.DataSource.OrderTotalPrice = string.IsNullOrEmpty(RespondCheckOutDTOViewModel.Discount.TotalPrice) ? 0 : decimal.Parse(RespondCheckOutDTOViewModel.Discount.TotalPrice);
                }
                rechargeWindow.DataSource.OrderId = _orderid;
                // A password is required only when a member has been searched and that member has
                // one set.
                rechargeWindow.DataSource.MemberPayNeedPassword = RespondSearchMemberDTOViewModel != null && RespondSearchMemberDTOViewModel.Ret.HasMemberPsd;
                // The static flag is reset before the dialog opens, so any value read after
                // ShowDialog returns comes from this recharge session.
                RechargeWindow.IsRechargeAutoCheckout = false;//true：用于充值结束后自动支付   false：只进行充值
                // ShowDialog blocks until the window closes, so the refresh below sees the balance
                // after the recharge.
                rechargeWindow.ShowDialog();
                IsMemberSearching = true;
                _eventAggregator.GetEvent<StopWxAliScanEvent>().Publish(true);
                Observable.Start(() =>
                {
                    // directCheckout is true, so after the balance loads SearchMemberAccount may
                    // publish ExecuteCheckoutEvent or reload checkout data. The last argument
                    // re-applies the point-to-cash rule.
                    SearchMemberAccount(memberId, true, rechargeOnly, true);
                    if (!EnableShowBalance)
                    {
                        // When balances are hidden, the displayed front value is copied from the
                        // freshly loaded account amount.
                        MemberAccountFront = MemberAccount;
                    }

                    // After an auto-checkout recharge on a non-snack-card checkout, the scan-pay
                    // window is closed, because payment continues through the checkout event.
                    if (RechargeWindow.IsRechargeAutoCheckout && !isSnackCardCheckout)
                    {
                        if (WePayView != null)
                        {
                            WePayView.CloseWindow();
                        }
                    }
                }).Subscribe(p =>
                {
                    // Runs once the background refresh has finished, clearing the busy flag that
                    // was set before it started.
                    IsMemberSearching = false;
                });
            }
            catch (Exception e)
            {
                // Clears the busy flag on failure so the view does not stay in the searching
                // state.
                IsMemberSearching = false;
                SysLogsManager.Instance.AddLogs(e.Message);
            }
        }



        /// <summary>
        /// Loads the member's account amount and points from the server and updates the
        /// short-of-balance hint. With directCheckout it also moves checkout on. A null or empty id
        /// returns without any request.
        /// </summary>
        private void SearchMemberAccount(object s, bool directCheckout, bool rechargeOnly = false, bool refreshPointToCash = false)
        {
            if (s == null || s.ToString().Equals(""))
                return;
            string url = $"{UrlPath.UrlPathInfo.Instance.UrlBasePath}{"ScreenMember/searchByServerAndID"}";
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(url, "id=" + s, 0);
            // The response must carry a true "result" field. Otherwise nothing is updated.
            if (result != null && (bool)result["result"])
            {
                MemberAccount = result["data"]["account_amount"].ToString();
                double price = GetDoublePrice(MemberAccount);
                // Example: an account of "50" against a FinalPrice of 80 gives 50 < 80, so the
                // shortfall hint is shown. An account of "100" hides it.
                ShowShortOfBalance = price < FinalPrice ? Visibility.Visible : Visibility.Collapsed;


                //刷新会员积分
                if (RespondSearchMemberDTOViewModel != null && RespondSearchMemberDTOViewModel.Ret != null)
                {
                    // The member's points are refreshed only when a member search result is
                    // already loaded.
                    RespondSearchMemberDTOViewModel.Ret.Point = result["data"]["total_point"].ToString();
                }

                // Both flags are plain bools, so & gives the same result as &&; the point-to-cash
                // deduction is recomputed with the new points.
                if (pointCashRuleModel.OnOff & refreshPointToCash)
                {
                    UseOrCancelPointToCashAction();
                }
                if (directCheckout)
                {
                    // The checkout event carries true only when the balance covers FinalPrice,
                    // that is, when the shortfall hint is collapsed.
                    bool isSuccessSearch = ShowShortOfBalance == Visibility.Collapsed;
                    if (!rechargeOnly)
                    {
                        // The condition reduces to "auto-checkout was requested or the
                        // point-to-cash rule is off". With the rule on and no auto-checkout,
                        // nothing is published.
                        if (RechargeWindow.IsRechargeAutoCheckout || (!pointCashRuleModel.OnOff && !RechargeWindow.IsRechargeAutoCheckout))
                        {
                            _eventAggregator.GetEvent<ExecuteCheckoutEvent>().Publish(isSuccessSearch);
                        }
                    }
                    else
                    {
                        // In recharge-only mode the checkout data is reloaded instead of starting
                        // payment.
                        GetCheckoutDataAsync("", false);
                    }
                }
            }
        }

        /// <summary>
        /// Parses a price string. On failure it logs and returns 0, so "abc" yields 0 and callers
        /// treat it as an empty balance.
        /// </summary>
        private double GetDoublePrice(string realPrice)
        {
            double price = 0;
            var isSuccess = double.TryParse(realPrice, out price);
            if (!isSuccess)
            {
                SysLogsManager.Instance.AddLogs("解析double失败");
            }
            return price;
        }


        /// <summary>
        /// Repays an on-account order. type is either a pay-type code or a custom
        /// PayTypeDTOViewModel. On success it returns to the main view and records a "gzhk"
        /// operation log built from the order's discount breakdown.
        /// </summary>
        private void RefundCheckout(object type)
        {
            string vcode = string.Empty;
            PayTypeDTOViewModel payTypeDTOViewModel = type as PayTypeDTOViewModel;
            if (payTypeDTOViewModel != null)
            {
                // A custom pay type is sent as pay_type=custom, with its Id passed in
                // custom_payment_id. For other types, custom_payment_id stays empty and type's
                // ToString is sent.
                type = "custom";
                vcode = payTypeDTOViewModel.Id.ToString();
            }
            // RespondCheckOutDTOViewModel.Discount must be loaded here, since its WipePrice is
            // read unconditionally.
            string parameter = $"order_id={_orderid}&user_id={SystemValue.UserId}&pay_type={type}&custom_payment_id={vcode}&real_price={FinalPrice}&wipePrice={RespondCheckOutDTOViewModel.Discount.WipePrice}";
            JObject result = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPath.UrlPathInfo.Instance.COrderDebtsPayback, parameter, 0);
            string info;
            // On failure, the waiting overlay and message are cleared before the error is shown,
            // so the view is usable again.
            if (!SingleJsonConvertHelper.Instance.CheckJsonResult(result, out info))
            {
                info = $"挂账还款失败：{info}";
                SysLogsManager.Instance.AddError(info, "RefundCheckout");
                IsShowWaiting = false;
                Message = string.Empty;
                HttpBaseHelper.Instance.ShowMessage(info, "错误提示");

            }
            else
            {
                HttpBaseHelper.Instance.ShowMessage("还款成功。", "提示");
                //打印日志
                _eventAggregator.GetEvent<ReturnMainViewEvent>().Publish("");
                var operationlog = new OperationlogModel();
                operationlog.OperatorId = OperationLogService.GetLoginStuffId();
                // _orderid must be a numeric string for this parse.
                operationlog.OrderId = int.Parse(_orderid);
                operationlog.Type = "gzhk";
                operationlog.Created = DatetimeHelper.ConvertDateTimeInt(System.DateTime.Now);
                operationlog.ComeFrom = "pc";

                var detailEntity = CheckoutService.GetOrderDiscountDetail(operationlog.OrderId);
                // Without a discount record, no log entry is written at all.
                if (detailEntity == null)
                    return;
                // The discount is total_price minus fuck_price in "N" format. For example, 120 and
                // 100 give "20.00" in a culture that uses a dot decimal separator.
                string orderDiscout = (detailEntity.total_price - detailEntity.fuck_price).ToString("N");
                string discountDetail = "";
                // Each nonzero discount adds a "label：￥amount，" segment, and zero amounts are left
                // out entirely.
                if (detailEntity.member_discount > 0)
                    discountDetail += $"会员优惠：￥{detailEntity.member_discount}，";
                if (detailEntity.give_discount > 0)
                    discountDetail += $"赠送：￥{detailEntity.give_discount}，";
                if (detailEntity.recharge_discount > 0)
                    discountDetail += $"充值满减：￥{detailEntity.recharge_discount}，";
                if (detailEntity.point_discount > 0)
                    discountDetail += $"积分抵现：￥{detailEntity.point_discount}，";
                if (detailEntity.voucher_discount > 0)
                    discountDetail += $"优惠券：￥{detailEntity.voucher_discount}，";
                if (detailEntity.feature_discount > 0)
                    discountDetail += $"权限折扣：￥{detailEntity.feature_discount}，";
                if (detailEntity.other_discount > 0)
                    discountDetail += $"抹零：￥{detailEntity.other_discount}，";
                if (detailEntity.action_discount > 0)
                    discountDetail += $"活动：￥{detailEntity.action_discount}，";
                if (detailEntity.cash_coupon > 0)
                    discountDetail += $"代金券：￥{detailEntity.cash_coupon}";
                // Removes the trailing full-width comma. Member 5 and voucher 2 give
                // "会员优惠：￥5，优惠券：￥2".
                discountDetail = discountDetail.TrimEnd('，');
                // _checkoutDetail is included as stored, inside the checkout-amount parentheses.
                operationlog.Content = $"还款方式：{Util.GetCheckTypeName(type.ToString())}，结账金额：￥{detailEntity.fuck_price}（{_checkoutDetail}），优惠金额：￥{orderDiscout}（{discountDetail}）";
                operationlog.AuthorizerId = 0;
                OperationLogService.Add(operationlog);
            }

        }


        /// <summary>
        /// Cash checkout. A zero or negative FinalPrice is submitted straight away with RealPrice
        /// "0"; otherwise the cash-entry panel opens with change precomputed.
        /// </summary>
        private void CashCheckout(string type)
        {
            if (FinalPrice <= 0)
            {
                RealPrice = "0";
                CheckOutSumbitCommandAction(type);
            }
            else
            {
                // The tendered amount starts empty and the change at "0", ready for the cashier to
                // enter the cash received.
                RealPrice = string.Empty;
                ChargePrice = "0";
                ChangeCash(FinalPrice);
                BlackOpacityVisible = Visibility.Visible;
                LoadRegionView("CashPayUC");
            }
        }


        /// <summary>
        /// Scan-code micro-payment using the customer's auth code. A zero or negative FinalPrice
        /// does nothing. Otherwise the payment runs in the background while a countdown updates
        /// Message, and the order is submitted as "wxpay" on success.
        /// </summary>
        public void WeiXinPay(string authCode, bool needPrint = false)
        {
            if (FinalPrice <= 0)
            {
            }
            else
            {
                // The print flag is stored before the gate, so it is set even when the payment is
                // rejected below.
                _needPrintFrontKitchen = needPrint;
                if (!CanMobilePay(authCode, "wx"))
                    return;

                IsShowWaiting = true;
                BlackOpacityVisible2 = Visibility.Visible;
                Message = string.Empty;
                // _prePayCode is recorded only after CanMobilePay passes, which is how a second
                // scan of the same code is rejected.
                _waitTime = 16;
                _prePayCode = authCode;
                bool isPaid = false;
                // Ticks every second. Starting from 16, the first tick shows 15 and the last shows
                // 1. At 1 the ticking stops changing anything, and the polling loop below then
                // asks the user whether to keep waiting.
                var timer = Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(A =>
                {
                    if (_waitTime > 1)
                    {
                        _waitTime--;
                        Message = $"正在支付中，请稍等{_waitTime}秒";
                        if (isSnackScanQRCodeCheckout)
                        {
                            // Ticks arrive off the UI thread, so the snack scan view is notified
                            // through the dispatcher with the seconds left.
                            this.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                            {
                                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(
                                new WpfClientMessageEventArg("SnackCardCheckoutSucess") { MessageData = new ScanPayModel { Action = "ScanQRPaying", WaitTime = _waitTime } });
                            }));
                        }
                    }
                });
                Observable.Start(() =>
                {
                    // The payment platform defaults to XcsWx and is switched for the two specific
                    // industry types.
                    PayModel.PlatformEnum platform = PayModel.PlatformEnum.XcsWx;
                    if (_industryType == IndustryType.携程)
                    {
                        platform = PayModel.PlatformEnum.XcWx;
                    }
                    if (_industryType == IndustryType.途家)
                    {
                        platform = PayModel.PlatformEnum.TjWx;
                    }
                    // FinalPrice is converted via its string form into the decimal amount sent
                    // with the order and this device's GUID.
                    var result = PayService.Instance.YeeWXMicroPay(new PayModel.PayInfo()
                    {
                        AuthCode = authCode,
                        Platform = platform,
                        OrderId = OrderId,
                        DeviceId = ConfigManager.Instance.Config.GUID,
                        PayPrice = decimal.Parse(FinalPrice.ToString())
                    }, 1800);
                    // With no result or no payment data there is nothing to poll, so the attempt
                    // ends at once.
                    if (result == null || result.Data == null)
                    {
                        IsShowWaiting = false;
                        WePayView.CloseWindow();
                        ShowMessageBox("微信支付失败，请重新支付！", "提示");
                        timer.Dispose();
                    }
                    else
                    {
                        var info = result.Msg;
                        //授权码非法，不能再向服务器查询是否支付成功了
                        if (info.Contains("授权码错误") || info.Contains("授权码已过期"))
                        {
                            IsShowWaiting = false;
                            WePayView.CloseWindow();
                            ShowMessageBox("微信支付失败，请重新支付！\r\n失败原因：" + info, "提示");
                            timer.Dispose();
                            ClearPayingVcode(result.Data.VCode);
                        }
                        else
                        {
                            // Immediate success: the order is submitted and isPaid makes the
                            // completion handler zero FinalPrice.
                            if (result != null && result.Result)
                            {
                                IsShowWaiting = false;
                                WePayView.CloseWindow();
                                _eventAggregator.GetEvent<ShowWxPayImgEvent>().Publish("hideImg");
                                CheckOutSumbitCommandAction("wxpay");
                                isPaid = true;
                                timer.Dispose();
                                ClearPayingVcode(result.Data.VCode);
                            }
                            else
                            {
                                // Polls the payment status until it reports "success" or the user
                                // declines to keep waiting. While the countdown is above 1, each
                                // loop queries again straight away.
                                while (true)
                                {
                                    var queryResult = PayService.Instance.YeeWXQueryOrderByPlatform(result.Data);
                                    if (queryResult != null && queryResult.Data != null && queryResult.Data.Status != null && queryResult.Data.Status.Equals("success"))
                                    {
                                        BlackOpacityVisible2 = Visibility.Collapsed;
                                        WePayView.CloseWindow();
                                        _eventAggregator.GetEvent<ShowWxPayImgEvent>().Publish("hideImg");
                                        CheckOutSumbitCommandAction("wxpay");
                                        isPaid = true;
                                        break;
                                    }
                                    // Logs when the query returned nothing, when its data or
                                    // status is missing, or when the status is "fail" or
                                    // "internal_error". Polling carries on in every case.
                                    if (queryResult == null || !(queryResult.Data != null && queryResult.Data.Status != null && !queryResult.Data.Status.Equals("fail"))
                                        || queryResult.Data.Status.Equals("internal_error"))
                                    {
                                        SysLogsManager.Instance.AddLogs("微信支付失败原因：" + info + "\r\n" + queryResult?.Msg);
                                    }
                                    if (_waitTime > 1)
                                    {

                                    }
                                    else
                                    {
                                        Message = string.Empty;
                                        bool isWaiting = true;
                                        // Invoke blocks this background thread until the user
                                        // answers, so isWaiting is settled before it is tested
                                        // below.
                                        this.Dispatcher.Invoke(DispatcherPriority.Send, new Action(() =>
                                        {
                                            if (new MessageBoxService().Show("支付超时，继续等待支付吗？", "提示",
                                                System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
                                            {
                                                // Yes restarts the countdown at 16, giving another
                                                // 15 seconds of polling.
                                                _waitTime = 16;
                                                isWaiting = true;
                                            }
                                            else
                                            {
                                                ClearPayingVcode(result.Data.VCode);
                                                // No abandons the payment. The record is marked as
                                                // an error unless the order was already settled in
                                                // the background.
                                                OnlinePayExceptionHandle(_wxPayFlag);
                                                Message = string.Empty;
                                                isWaiting = false;
                                                IsShowWaiting = false;
                                                if (isSnackScanQRCodeCheckout)
                                                {
                                                    _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("SnackCardCheckoutSucess") { MessageData = new ScanPayModel { Action = "ScanQRPaying", WaitTime = -1 } });
                                                }
                                            }
                                        }));
                                        if (!isWaiting)
                                            break;
                                    }
                                }
                                // Releases the VCode after polling ends; when the timeout branch
                                // already removed it, the Contains check makes this a no-op.
                                ClearPayingVcode(result.Data.VCode);
                            }
                        }
                    }
                }).Subscribe(task =>
                {
                    // Runs after the background work completes on every path and resets the
                    // waiting state, the ticker and the pay page.
                    IsShowWaiting = false;
                    if (isPaid)
                        FinalPrice = 0;
                    Message = string.Empty;
                    timer.Dispose();
                    WePayView.SetPageStatus(true);
                    BlackOpacityVisible2 = Visibility.Collapsed;
                });
            }
        }

        /// <summary>
        /// Same flow as WeiXinPay for the Ali micro-payment. The order is submitted as "alipay",
        /// and the two specific industry types use their Zfb platforms.
        /// </summary>
        public void AliPay(string authCode, bool needPrint = false)
        {
            if (FinalPrice <= 0)
            {
            }
            else
            {
                _needPrintFrontKitchen = needPrint;
                if (!CanMobilePay(authCode, "zfb"))
                    return;
                IsShowWaiting = true;
                BlackOpacityVisible2 = Visibility.Visible;
                _prePayCode = authCode;
                // _waitTime is shared with WeiXinPay, so the two countdowns are not meant to run
                // at the same time; the overlay check in CanMobilePay blocks a second start.
                _waitTime = 16;
                Message = string.Empty;
                var timer = Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(A =>
                {
                    if (_waitTime > 1)
                    {
                        _waitTime--;
                        Message = $"正在支付中，请稍等{_waitTime}秒";
                        if (isSnackScanQRCodeCheckout)
                        {
                            this.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                            {
                                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(
                                new WpfClientMessageEventArg("SnackCardCheckoutSucess") { MessageData = new ScanPayModel { Action = "ScanQRPaying", WaitTime = _waitTime } });
                            }));
                        }
                    }
                });
                Observable.Start(() =>
                {
                    PayModel.PlatformEnum platform = PayModel.PlatformEnum.XcsWx;
                    if (_industryType == IndustryType.携程)
                    {
                        platform = PayModel.PlatformEnum.XcZfb;
                    }
                    if (_industryType == IndustryType.途家)
                    {
                        platform = PayModel.PlatformEnum.TjZfb;
                    }
                    var result = PayService.Instance.AliMicroPay(new PayModel.PayInfo()
                    {
                        AuthCode = authCode,
                        Platform = platform,
                        OrderId = OrderId,
                        DeviceId = ConfigManager.Instance.Config.GUID,
                        PayPrice = decimal.Parse(FinalPrice.ToString())
                    }, 1800);
                    // A missing result or missing data only shows the message; the completion
                    // handler below still resets the view.
                    if (result == null || result.Data == null)
                        ShowMessageBox("支付宝支付失败，请重新支付！", "提示");
                    else
                    {
                        if (result != null && result.Result)
                        {
                            WePayView.CloseWindow();
                            _eventAggregator.GetEvent<ShowWxPayImgEvent>().Publish("hideImg");
                            CheckOutSumbitCommandAction("alipay");
                            ClearPayingVcode(result.Data.VCode);
                        }
                        else
                        {
                            var info = result.Msg;
                            // An invalid-code message ends the attempt without polling.
                            if (info.Contains("PAYMENT_AUTH_CODE_INVALID") || info.Contains("40004"))
                            {
                                ShowMessageBox("支付宝支付失败，请重新支付！\r\n失败原因：支付码无效！", "提示");
                                ClearPayingVcode(result.Data.VCode);
                            }
                            else
                            {
                                // Polls until "success" or until the user declines at timeout, as
                                // in WeiXinPay.
                                while (true)
                                {
                                    var queryResult = PayService.Instance.AliPayQueryOrderByPlatform(result.Data);
                                    if (queryResult != null && queryResult.Data != null && queryResult.Data.Status != null && queryResult.Data.Status.Equals("success"))
                                    {
                                        BlackOpacityVisible2 = Visibility.Collapsed;
                                        WePayView.CloseWindow();
                                        _eventAggregator.GetEvent<ShowWxPayImgEvent>().Publish("hideImg");
                                        CheckOutSumbitCommandAction("alipay");
                                        break;
                                    }
                                    // Only logs; failed or missing statuses do not stop the loop,
                                    // which ends on success or the user's choice.
                                    if (queryResult == null || !(queryResult.Data != null && queryResult.Data.Status != null && !queryResult.Data.Status.Equals("fail"))
                                        || queryResult.Data.Status.Equals("internal_error"))
                                    {
                                        SysLogsManager.Instance.AddLogs("支付宝失败原因：" + info + "\r\n" + queryResult?.Msg);
                                    }
                                    if (_waitTime > 1)
                                    {

                                    }
                                    else
                                    {
                                        Message = string.Empty;
                                        bool isWaiting = true;
                                        // Blocks until the user answers, so isWaiting is final
                                        // when it is checked.
                                        this.Dispatcher.Invoke(DispatcherPriority.Send, new Action(() =>
                                        {
                                            if (new MessageBoxService().Show("支付超时，继续等待支付吗？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                                            {
                                                _waitTime = 16;
                                                isWaiting = true;
                                            }
                                            else
                                            {
                                                ClearPayingVcode(result.Data.VCode);
                                                // The abandoned payment is handled with the
                                                // _wxPayFlag platform value, as in WeiXinPay.
                                                OnlinePayExceptionHandle(_wxPayFlag);
                                                Message = string.Empty;
                                                isWaiting = false;
                                                if (isSnackScanQRCodeCheckout)
                                                {
                                                    _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("SnackCardCheckoutSucess") { MessageData = new ScanPayModel { Action = "ScanQRPaying", WaitTime = -1 } });
                                                }
                                            }
                                        }));
                                        if (!isWaiting)
                                            break;
                                    }
                                }
                                ClearPayingVcode(result.Data.VCode);
                            }
                        }
                    }
                }).Subscribe(task =>
                {
                    // Always runs after the background work ends and clears the overlay, timer and
                    // message.
                    IsShowWaiting = false;
                    timer.Dispose();
                    WePayView.SetPageStatus(true);
                    BlackOpacityVisible2 = Visibility.Collapsed;
                    Message = string.Empty;
                });
            }
        }


        /// <summary>
        /// Removes a VCode from the global in-progress list. An absent code is ignored, so calling
        /// this twice is harmless.
        /// </summary>
        private void ClearPayingVcode(string vcode)
        {
            if (SystemValue.PayingVcodes.Contains(vcode))
            {
                SystemValue.PayingVcodes.Remove(vcode);
            }
        }

        /// <summary>
        /// Handles a payment the user abandoned. If the order was already settled automatically, it
        /// navigates onward. Otherwise the pay record is marked "error" and the view stays.
        /// </summary>
        private void OnlinePayExceptionHandle(string payFlag)
        {
            bool isCheckedOut = IsOrderAutoCheckedOut(payFlag, _orderid);
            if (!isCheckedOut)
            {
                PayRecordsService.UpdatePayRecordStatus(payFlag, int.Parse(_orderid), "error");
            }

            // Order management is notified and the pay window closed in both cases.
            _eventAggregator.GetEvent<OrderMgtMsgNotifyEvent>().Publish(true);
            WePayView.CloseWindow();
            if (isCheckedOut)
            {
                // A snack user whose checkout source is not Free gets the snack success message;
                // all other cases return to the main view.
                if (SystemValue.IsSnackUser && !SystemValue.CheckoutSource.Equals(CheckoutEnum.Free))
                {
                    _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(
                    new WpfClientMessageEventArg("SnackCardCheckoutSucess") { MessageData = new ScanPayModel { Action = "SnackCheckoutSucess" } });
                }
                else
                {
                    _eventAggregator.GetEvent<ReturnMainViewEvent>().Publish("");
                }
            }
        }

        /// <summary>
        /// Reports whether the order matching platform and platformId was settled in the
        /// background. This holds only when the cached _tmp* values match and the cached vcode
        /// equals the last "error" pay record for them.
        /// </summary>
        private bool IsOrderAutoCheckedOut(string platform, string platformId)
        {
            // A null or empty platform or id means no check is possible, so false is returned.
            if (string.IsNullOrEmpty(platform) || string.IsNullOrEmpty(platformId))
                return false;
            bool isChecked = false;
            // All three cached values must be non-empty before any lookup is made.
            if (_tmpCheckoutVcode.Length > 0 && _tmpPlatform.Length > 0 && _tmpPlatformId.Length > 0)
            {
                if (platform.Equals(_tmpPlatform)
                    && platformId.Equals(_tmpPlatformId)
                    && _tmpCheckoutVcode.Equals(PayRecordsService.GetLastPayRecordVcode(_tmpPlatform, _tmpPlatformId, "error")))
                {
                    HttpBaseHelper.Instance.ShowMessage("该订单已在后台自动结账", "提示");
                    // The cache is cleared after a match, so the same order is reported only once
                    // and a later call returns false.
                    _tmpCheckoutVcode = "";
                    _tmpPlatform = "";
                    _tmpPlatformId = "";
                    isChecked = true;
                }
            }
            return isChecked;
        }
        /// <summary>
        /// Routes a payment result. In refund mode it performs the on-account repayment with
        /// payType and skips normal result handling.
        /// </summary>
        private void WeiXinPayResult(string payType, JObject result, RequestCheckOutSubmitDTO requestCheckOutSubmitDTO)
        {
            if (_isRefund)
            {
                RefundCheckout(payType);
                return;
            }

            HandleCheckoutResult(result, requestCheckOutSubmitDTO);
        }

        /// <summary>
        /// Gate run before a scan payment starts. It rejects the call while a payment overlay is
        /// already shown, when the code equals the last one used, or when the server cannot be
        /// reached. The last two re-enable the pay page.
        /// </summary>
        private bool CanMobilePay(string authCode, string type)
        {
            // The visible overlay marks a payment in progress, so a second scan is only logged.
            if (BlackOpacityVisible2 == Visibility.Visible)
            {
                SysLogsManager.Instance.AddLogs(type + "重复付款二维码：" + authCode);
                return false;
            }

            if (authCode.Equals(_prePayCode))
            {
                WePayView.SetPageStatus(true);
                return false;
            }

            if (!IsOnline())
            {
                WePayView.SetPageStatus(true);
                return false;
            }

            return true;
        }

        #endregion


        /// <summary>
        /// Uses the cached online flag first and contacts the server only when that flag is false.
        /// A true "result" from the keep-online call sets the flag back to true.
        /// </summary>
        private bool IsOnline()
        {
            if (!SystemValue.IsOnline)
            {
                var url = $"{UrlPath.UrlPathInfo.Instance.UrlBasePath}{"Other/keepOnline"}";
                JObject retOnline = HttpBaseHelper.Instance.GetRequestJObjectSync(url, "", 0);
                SystemValue.IsOnline = retOnline != null && (bool)retOnline["result"];
                if (!SystemValue.IsOnline)
                {
                    // The warning is shown only when the retry also fails.
                    ShowMessageBox("网络好像不通，请稍后再试", "提示");
                }
            }
            return SystemValue.IsOnline;
        }

        /// <summary>
        /// Queries the server for the current order's payment status, keyed by _wxPayFlag and
        /// _orderid, and maps the JSON onto WxOrAliPayModel.
        /// </summary>
        private LorveZo.SqlServiceHelper.Model.WxOrAliPayModel SearchWxPayStatus()
        {
            string url = UrlPath.UrlPathInfo.Instance.UrlBasePath + "CApiPay/yeeWXQueryOrderByPlatform";
            string par = "platform=" + _wxPayFlag + "&platform_id=" + _orderid;
            JObject result = HttpBaseHelper.Instance.GetRequestJObjectSync(url, par, 0);
            return SingleJsonConvertHelper.Instance.ConvertToJson<LorveZo.SqlServiceHelper.Model.WxOrAliPayModel>(result.ToString());
        }

        /// <summary>
        /// Same query against the Ali status endpoint, using the same _wxPayFlag and _orderid
        /// parameters and the same result model.
        /// </summary>
        private LorveZo.SqlServiceHelper.Model.WxOrAliPayModel SearchAliPayStatus()
        {
            string url = UrlPath.UrlPathInfo.Instance.UrlBasePath + "CApiPay/aliPayQueryOrderByPlatform";
            string par = "platform=" + _wxPayFlag + "&platform_id=" + _orderid;
            JObject result = HttpBaseHelper.Instance.GetRequestJObjectSync(url, par, 0);
            return SingleJsonConvertHelper.Instance.ConvertToJson<LorveZo.SqlServiceHelper.Model.WxOrAliPayModel>(result.ToString());
        }
    }
}
