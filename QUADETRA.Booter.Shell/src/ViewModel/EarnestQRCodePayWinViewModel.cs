/*
 * Charges a table deposit from a scanned customer code: WeiXinPay or AliPay charges FinalPrice
 * against OrderId and reports the outcome through QrPayOverEvent. Each call starts a one-second
 * countdown that shows the remaining wait in Message, and it runs the charge on a background
 * thread via Observable.Start. A charge that is neither settled nor refused is queried repeatedly,
 * and once the countdown runs down the user is asked on the dispatcher whether to keep waiting.
 * Success records the deposit and updates the seat order, and a completion handler clears the
 * waiting state, stops the timer and raises the result.
 */
using Microsoft.Practices.Prism.Events;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Threading;
using LorveZo.DataTransportObject.PayModel;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.TraceManager;
using LorveZo.Tool.ViewTool;

namespace LorveZo.WpfClient.Booter.Shell.ViewModel
{
    /// <summary>
    /// 桌位支付订金扫码
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class EarnestQRCodePayWinViewModel : PopWindowViewModelBase
    {
        IEventAggregator _eventAggregator = null;
        /// <summary>
        /// Raised with true or false when an attempt ends; QrcodeReturn clears all handlers after
        /// the first call, so a caller must subscribe again before each new attempt.
        /// </summary>
        public delegate void QrPayOver(bool paySuccess);
        public event QrPayOver QrPayOverEvent;

        public double FinalPrice
        {
            get { return _finalprice; }
            set
            {
                _finalprice = value;
                this.RaisePropertyChangedEvent("FinalPrice");
            }
        }
        private double _finalprice;

        /// <summary>
        /// Shared by the countdown timer, the polling loop and the timeout prompt; the loop treats
        /// a value of 1 or less as timed out.
        /// </summary>
        private int _waitTime = 0;

        private string _prePayCode;
        /// <summary>
        /// WeiXinPay's completion handler resets this to empty; AliPay leaves it unchanged.
        /// </summary>
        public string PayingCode = ""; //正在支付的条码

        private string _orderId;
        public string OrderId
        {
            get { return _orderId; }
            set
            {
                _orderId = value;
                this.RaisePropertyChangedEvent("OrderId");
            }
        }


        /// <summary>
        /// 初始化模块ViewModel
        /// </summary>
        [ImportingConstructor]
        public EarnestQRCodePayWinViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        #region 方法

        /// <summary>
        /// 支付结果返回
        /// </summary>
        /// <param name="result"></param>
        private void QrcodeReturn(bool result)
        {
            // The handler list is cleared after invoking, so a second call for the same attempt
            // does nothing.
            if (QrPayOverEvent != null)
            {
                QrPayOverEvent(result);
                QrPayOverEvent = null;
            }
        }

        public void WeiXinPay(string authCode, bool needPrint = false)
        {
            // A zero or negative amount reports failure at once, without starting the timer or
            // contacting the payment service.
            if (FinalPrice <= 0)
            {
                QrcodeReturn(false);
                return;
            }
            IsShowWaiting = true;
            this.Message = string.Empty;
            // Starting at 16, each tick lowers the count while it is above 1, so the message reads
            // 15, 14 … 1 over about 15 seconds and then stays at 1 until the value is reset.
            _waitTime = 16;
            _prePayCode = authCode;
            // Observable.Interval ticks on a background scheduler, so Message is set off the UI
            // thread; the subscription is kept so that each exit path can dispose it.
            var timer = Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(
                    A =>
                    {
                        if (_waitTime > 1)
                        {
                            _waitTime--;
                            this.Message = string.Format("正在支付中，请稍等{0}秒", _waitTime);
                        }
                    });

            // Captured by the background work and read in the completion handler, which runs after
            // that work has returned, so the final value is the one reported.
            bool paySuccess = false;
            Observable.Start(() =>
            {
                PlatformEnum platform = PlatformEnum.Yeepay;
                // The micropay call blocks this background thread, and 1800 is passed through as
                // given. The amount goes from double to decimal through its text form, e.g. 12.5
                // becomes 12.5m.
                var result = PayService.Instance.YeeWXMicroPay(new PayInfo() { AuthCode = authCode, Platform = platform, OrderId = OrderId, DeviceId = ConfigManager.Instance.Config.GUID, PayPrice = decimal.Parse(FinalPrice.ToString()) }, 1800);
                // No response or no data counts as a definite failure: the user is told and no
                // polling happens.
                if (result == null || result.Data == null)
                {
                    IsShowWaiting = false;
                    this.ShowMessageBox("微信支付失败，请重新支付！", "提示");
                    timer.Dispose();
                }
                else
                {
                    var msg = result.Msg;
                    // A refused payment flagged IsStopAction ends the attempt at once; zeroing the
                    // countdown keeps the timer from showing a wait.
                    if (result != null && result.Result == false && result.IsStopAction == true)
                    {
                        _waitTime = 0;
                        this.Message = string.Empty;
                        IsShowWaiting = false;
                        timer.Dispose();
                        this.ShowMessageBox("微信支付失败，请重新支付！\r\n失败原因：" + msg, "提示");
                    }
                    else if (msg.Contains("授权码错误") || msg.Contains("授权码已过期"))
                    {
                        IsShowWaiting = false;
                        this.ShowMessageBox("微信支付失败，请重新支付！\r\n失败原因：" + msg, "提示");
                        timer.Dispose();
                    }
                    else if (result != null)
                    {
                        // An immediate success records the deposit as a wxpay price record with
                        // payment id 1 and updates the seat order's deposit, the same two calls
                        // the polling path makes.
                        if (result.Result)
                        {
                            IsShowWaiting = false;
                            _eventAggregator.GetEvent<ShowWxPayImgEvent>().Publish("hideImg");
                            timer.Dispose();
                            paySuccess = true;
                            OrderService.AddEarnestPriceRecord(OrderId, (decimal)FinalPrice, "wxpay", 1,"桌位微信支付订金");
                            OrderService.UpdateSeatOrderEarnest(int.Parse(OrderId), (decimal)FinalPrice, "桌位微信支付订金");
                        }
                        else
                        {
                            // The payment is still pending, so the loop queries the order by the
                            // returned Data until its status is success or the user stops waiting.
                            while (true)
                            {
                                var queryResult = PayService.Instance.YeeWXQueryOrderByPlatform(result.Data);
                                if (queryResult != null && queryResult.Data != null
                                    && queryResult.Data.Status != null && queryResult.Data.Status.Equals("success"))
                                {
                                    _eventAggregator.GetEvent<ShowWxPayImgEvent>().Publish("hideImg");
                                    OrderService.AddEarnestPriceRecord(OrderId, (decimal)FinalPrice, "wxpay", 1,"桌位微信支付订金");
                                    OrderService.UpdateSeatOrderEarnest(int.Parse(OrderId), (decimal)FinalPrice, "桌位微信支付订金");
                                    paySuccess = true;
                                    break;
                                }
                                else //支付未成功，可以继续查询
                                {
                                    // Failed or errored statuses are only logged and the loop
                                    // keeps querying, so an unpaid attempt here ends only when the
                                    // user declines to wait.
                                    if (queryResult != null && (queryResult.Data == null || queryResult.Data.Status == null
                                        || queryResult.Data.Status.Equals("fail") || queryResult.Data.Status.Equals("internal_error")))
                                    {
                                        SysLogsManager.Instance.AddLogs("微信支付失败原因：" + msg + "\r\n" + queryResult.Msg);
                                    }
                                }
                                
                                #region 等待添加...

                                // While the countdown is above 1, the loop goes straight on to the
                                // next query.
                                if (_waitTime > 1)
                                {
                                }
                                else //到时间后询问用户操作
                                {
                                    this.Message = string.Empty;
                                    bool isWaiting = true;
                                    // The prompt has to run on the UI thread; Invoke with Send
                                    // priority blocks this background thread until the user
                                    // answers, so isWaiting is set before it is read below.
                                    this.Dispatcher.Invoke(DispatcherPriority.Send, new Action(() =>
                                    {
                                        if (new MessageBoxService().Show("支付超时，继续等待支付吗？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                                        {
                                            // Yes restarts the countdown from 16, and the loop
                                            // keeps querying.
                                            _waitTime = 16;
                                            isWaiting = true;
                                        }
                                        else
                                        {
                                            this.Message = string.Empty;
                                            isWaiting = false;
                                            IsShowWaiting = false;
                                        }
                                    }
                                    ));
                                    if (isWaiting == false)
                                    {
                                        break;
                                    }
                                }

                                #endregion
                            }
                                          
                        }
                    }
                }
            })
            .Subscribe(task =>
            {
                // Runs once the background work has returned, so stopping the timer, clearing the
                // message and the single QrcodeReturn call happen here for success, failure and
                // cancellation alike.
                IsShowWaiting = false;
                this.Message = string.Empty;
                timer.Dispose();
                PayingCode = "";
                QrcodeReturn(paySuccess);
            });
        }

        /// <summary>
        /// Follows the same flow as WeiXinPay with the Alipay calls and alipay records, but an
        /// immediate success is checked before any failure message, and a timeout answered No
        /// leaves IsShowWaiting to the completion handler.
        /// </summary>
        public void AliPay(string authCode, bool needPrint = false)
        {
            if (FinalPrice <= 0)
            {
                QrcodeReturn(false);
                return;
            }
            IsShowWaiting = true;
            _prePayCode = authCode;
            _waitTime = 16;
            this.Message = string.Empty;
            var timer = Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(
                    A =>
                    {
                        if (_waitTime > 1)
                        {
                            _waitTime--;
                            this.Message = string.Format("正在支付中，请稍等{0}秒", _waitTime);
                        }
                    });

            bool paySuccess = false;
            Observable.Start(() =>
            {
                PlatformEnum platform = PlatformEnum.Yeepay;
                var result = PayService.Instance.AliMicroPay(new PayInfo() { AuthCode = authCode, Platform = platform, OrderId = OrderId, DeviceId = ConfigManager.Instance.Config.GUID, PayPrice = decimal.Parse(FinalPrice.ToString()) }, 1800);
                // This failure leaves the timer running; the completion handler disposes it once
                // the work returns.
                if (result == null || result.Data == null)
                {
                    this.ShowMessageBox("支付宝支付失败，请重新支付！", "提示");
                    paySuccess = false;
                }
                else if (result.Result)
                {
                    _eventAggregator.GetEvent<ShowWxPayImgEvent>().Publish("hideImg");
                    paySuccess = true;
                    OrderService.AddEarnestPriceRecord(OrderId, (decimal)FinalPrice, "alipay", 1,"桌位支付宝支付订金");
                    OrderService.UpdateSeatOrderEarnest(int.Parse(OrderId), (decimal)FinalPrice, "桌位支付宝支付订金");
                }
                else
                {
                    var msg = result.Msg;
                    // An invalid code is recognised by either text in the message and ends the
                    // attempt without polling.
                    if (msg.Contains("PAYMENT_AUTH_CODE_INVALID") || msg.Contains("40004"))
                    {
                        this.ShowMessageBox("支付宝支付失败，请重新支付！\r\n失败原因：支付码无效！", "提示");
                    }
                    else if (result.IsStopAction == true && result.Result == false)
                    {
                        _waitTime = 0;
                        this.Message = string.Empty;
                        timer.Dispose();
                        this.ShowMessageBox("支付宝支付失败，请重新支付！\r\n失败原因：" + msg, "提示");
                    }
                    else
                    {
                        // As in WeiXinPay, success records an alipay price record and the deposit
                        // update, failed statuses are only logged, and an unpaid attempt ends only
                        // on the user's No answer at a timeout.
                        while (true)
                        {
                            var queryResult = PayService.Instance.AliPayQueryOrderByPlatform(result.Data);
                            if (queryResult != null && queryResult.Data != null && queryResult.Data.Status != null && queryResult.Data.Status.Equals("success"))
                            {
                                _eventAggregator.GetEvent<ShowWxPayImgEvent>().Publish("hideImg");
                                paySuccess = true;
                                OrderService.AddEarnestPriceRecord(OrderId, (decimal)FinalPrice, "alipay", 1,"桌位支付宝支付订金");
                                OrderService.UpdateSeatOrderEarnest(int.Parse(OrderId), (decimal)FinalPrice, "桌位支付宝支付订金");
                                break;
                            }
                            else //支付未成功，可以继续查询
                            {
                                if (queryResult != null && (queryResult.Data == null || queryResult.Data.Status == null
                                    || queryResult.Data.Status.Equals("fail") || queryResult.Data.Status.Equals("internal_error")))
                                {
                                    SysLogsManager.Instance.AddLogs("支付宝失败原因：" + msg + "\r\n" + queryResult.Msg);
                                }
                            }

                            #region 添加等待

                            if (_waitTime > 1)
                            {
                            }
                            else //到时间后询问用户操作
                            {
                                this.Message = string.Empty;
                                bool isWaiting = true;
                                // Blocks this background thread until the user answers on the UI
                                // thread; Yes restarts the countdown from 16.
                                this.Dispatcher.Invoke(DispatcherPriority.Send, new Action(() =>
                                {
                                    if (new MessageBoxService().Show("支付超时，继续等待支付吗？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                                    {
                                        _waitTime = 16;
                                        isWaiting = true;
                                    }
                                    else
                                    {
                                        this.Message = string.Empty;
                                        isWaiting = false;
                                    }
                                }
                                ));
                                if (isWaiting == false)
                                {
                                    break;
                                }
                            }

                            #endregion

                        }          

                    }
                }
            })
            .Subscribe(task =>
            {
                // Clears the waiting state and reports paySuccess once; PayingCode is left as it
                // was.
                IsShowWaiting = false;
                timer.Dispose();
                this.Message = string.Empty;
                QrcodeReturn(paySuccess);
            });
        }

        private bool CanMobilePay(string authCode, string type)
        {
            return true;
        }

        #endregion
    }
}
