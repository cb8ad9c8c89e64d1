/*
 * Shows the result of a completed checkout. When a "SendCheckOutSuccessedViewMessages" message
 * arrives, the handler maps its payload into RespondCheckOutSubmitDTOViewModel, rewrites the
 * amounts as labelled display strings and, if more than one monitor is attached, forwards change,
 * discount and collected amount to a second-screen message. The reprint command posts a print
 * request and then locks its button while a one-second timer counts down. The invoice command
 * sends order id, sn and real price to the invoice screen, and the return command disposes the
 * timer before going back to the main view. The timer is created only inside the message handler,
 * so reprint depends on a message having arrived first.
 */
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using System;
using System.Windows;
using System.Timers;
using System.ComponentModel.Composition;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.JsonConvertTool;
using System.Windows.Forms;
using LorveZo.WpfClient.Transport.ClientService;
using DtoMapDtoModel;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.UrlPath;

namespace WpfClient.Modules.HallModule.ViewModel
{
    /// <summary>
    /// NonShared makes MEF build a new instance for each import, so each checkout screen gets its
    /// own subscription and timer.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class CheckOutSuccessedViewModel : ScViewModelBase, IDisposable
    {
        /// <summary>
        /// Fires timer_Tick every 1000 ms on a thread-pool thread once the reprint command starts
        /// it.
        /// </summary>
        private System.Timers.Timer _timer;
        private IEventAggregator eventAggregator;
        /// <summary>
        /// Sent with the reprint request and the invoice message; it stays empty until a message is
        /// received.
        /// </summary>
        private string _orderId;
        private string _sn;
        /// <summary>
        /// Holds the raw RealPrice read before it is replaced by a labelled string, so the invoice
        /// screen gets the unformatted value.
        /// </summary>
        private string _realPrice = "";

        #region  绑定属性
        private string orderPrice;
        private string rePrintText;
        private bool isRePrintEnabled;
        private string totaldiscount;
        private Visibility showDeliverPrice;
        private WpfClientMessageEventArg WpfClientMessageEventArg;//上个界面message数据
        private DtoMapDtoModel.RespondCheckOutSubmitDTOViewModel respondCheckOutSubmitDTOViewModel;

        #endregion
        #region 属性
        /// <summary>
        /// Static, so the countdown value is shared by every instance of this view model, not held
        /// per screen.
        /// </summary>
        public static int  countdown = 2;
        #endregion

        #region  构造函数
       
        [ImportingConstructor]
        public CheckOutSuccessedViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            _orderId = string.Empty;
            //消息订阅
            this.eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SendCheckOutSuccessedViewMessages", a =>
            {
                // Any parse or mapping failure is logged in the catch below and skips the rest of
                // the steps, so properties set before the failure keep their new values.
                try
                {
                    // A new timer is built for each message received, and the earlier one is
                    // replaced.
                    _timer = new System.Timers.Timer();
                    _timer.Elapsed += new ElapsedEventHandler(timer_Tick);
                    _timer.Interval = 1000;
                    IsRePrintEnabled = true;
                    RePrintText = "重打";
                    WpfClientMessageEventArg = a.MessageData.Args;
                    _orderId = WpfClientMessageEventArg.MessageData.OrderId;
                    bool isTakeAway = WpfClientMessageEventArg.MessageData.IsTakeAway;
                    // The model is serialised to JSON and then mapped dynamically by AutoMapper
                    // into the view-model type bound by the view.
                    var jsonData = SingleJsonConvertHelper.Instance.ConvertToJson<RespondCheckOutSubmitDTO>(WpfClientMessageEventArg.MessageData.Model);
                    RespondCheckOutSubmitDTOViewModel = AutoMapper.Mapper.DynamicMap<RespondCheckOutSubmitDTOViewModel>(jsonData);
                    // Read before MemberDiscount is overwritten with a label further down, because
                    // TotalDiscount needs the original numeric text.
                    string memberDiscount = RespondCheckOutSubmitDTOViewModel.PreviewData.MemberDiscount;
                    _sn = RespondCheckOutSubmitDTOViewModel.Sn;
                    _realPrice = RespondCheckOutSubmitDTOViewModel.PreviewData.RealPrice;
                    // double.Parse uses the current culture and throws on null or non-numeric
                    // text, which falls into the catch.
                    double totalprice = double.Parse(RespondCheckOutSubmitDTOViewModel.PreviewData.TotalPrice);
                    var deposit = double.Parse(RespondCheckOutSubmitDTOViewModel.PreviewData.Earnest);
                    var deliverPrice = double.Parse(WpfClientMessageEventArg.MessageData.ChargePrice);
                    var price = WpfClientMessageEventArg.MessageData.PackingCharges;
                    var realPrice = double.Parse(RespondCheckOutSubmitDTOViewModel.PreviewData.FuckPrice);
                    // The "N" format uses the culture's number format, so a deposit of 1234.5 is
                    // shown as 订金：1,234.50 in an en-US style culture.
                    RespondCheckOutSubmitDTOViewModel.PreviewData.Earnest = "订金：" + deposit.ToString("N");
                    RespondCheckOutSubmitDTOViewModel.PreviewData.TotalPrice = "订单金额：" + totalprice.ToString("N");
                    ShowDeliverPrice = isTakeAway ? Visibility.Visible : Visibility.Collapsed;
                    RespondCheckOutSubmitDTOViewModel.PreviewData.FinalPrice = "实收金额：" + realPrice.ToString("N");
                    // The receivable amount is clamped at zero: 80 paid with a 30 deposit gives
                    // 50.00, and with a 100 deposit gives 0.00. The discount label uses
                    // DiscountTotal when it is non-empty and not "0". Otherwise it uses total −
                    // paid − deposit, or total − paid if that result is negative: for 100, 80 and
                    // 30 it gives 20.00.
                    RespondCheckOutSubmitDTOViewModel.PreviewData.RealPrice = "应收金额：" + ((realPrice - deposit) > 0 ? (realPrice - deposit) : 0).ToString("N");
                    //优惠总额=总价-实收金额-订金
                    RespondCheckOutSubmitDTOViewModel.PreviewData.MemberDiscount = (!(string.IsNullOrEmpty(RespondCheckOutSubmitDTOViewModel.PreviewData.DiscountTotal) || !(RespondCheckOutSubmitDTOViewModel.PreviewData.DiscountTotal != "0"))) ? "优惠总额：" + RespondCheckOutSubmitDTOViewModel.PreviewData.DiscountTotal : ("优惠总额：" + ((totalprice - realPrice - deposit) < 0 ? (totalprice - realPrice) : (totalprice - realPrice - deposit)).ToString("N"));                    
                    // Sums the original member and voucher discounts and formats with plain
                    // ToString, not "N".
                    TotalDiscount = (double.Parse(memberDiscount) + double.Parse(RespondCheckOutSubmitDTOViewModel.PreviewData.VoucherDiscount)).ToString();
                    RespondCheckOutSubmitDTOViewModel.PreviewData.ChangePrice = "找零：" + (deliverPrice).ToString("N");
                    // A refund replaces the collection and payment-method text with the refund
                    // amount and refund type.
                    if (RespondCheckOutSubmitDTOViewModel.Refund != null && RespondCheckOutSubmitDTOViewModel.Refund.IsRefund)
                    {
                        RespondCheckOutSubmitDTOViewModel.PreviewData.RoundPrice = "退订金：" + RespondCheckOutSubmitDTOViewModel.Refund.Money;
                        RespondCheckOutSubmitDTOViewModel.PaymentType = "退款方式：" + RespondCheckOutSubmitDTOViewModel.Refund.RefundType;
                    }
                    else
                    {
                        // The collected amount comes from the message's RealPrice, not from the
                        // mapped model.
                        RespondCheckOutSubmitDTOViewModel.PreviewData.RoundPrice = "收款：" + double.Parse(WpfClientMessageEventArg.MessageData.RealPrice).ToString("N");
                        RespondCheckOutSubmitDTOViewModel.PaymentType = "结账方式：" + RespondCheckOutSubmitDTOViewModel.PaymentType;
                    }

                    //发布其它界面需要的消息
                    if (Screen.AllScreens.Length > 1)
                    {
                        // Publishes the already formatted labels, so the second screen receives
                        // display text rather than numbers.
                        var messageEvent = this.eventAggregator.GetEvent<WpfClientMessageEvent>();
                        var msgEventArg = new WpfClientMessageEventArg("SecondScreenCheckoutInfo");
                        msgEventArg.MessageData.Change = RespondCheckOutSubmitDTOViewModel.PreviewData.ChangePrice;
                        msgEventArg.MessageData.Discount = RespondCheckOutSubmitDTOViewModel.PreviewData.MemberDiscount;
                        msgEventArg.MessageData.Collection_amount = RespondCheckOutSubmitDTOViewModel.PreviewData.RoundPrice;
                        messageEvent.Publish(msgEventArg);
                    }
                }
                catch (Exception ex)
                {
                    // Only the stack trace and message are logged, and the exception is not
                    // rethrown, so the screen stays up with whatever values were set.
                    SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                }
            }, true);
            InitCommand();//初始化命令
            
        }

        /// <summary>
        /// With countdown at 2, the first tick shows "2", the second "1", and the third restores
        /// the label, resets countdown and re-enables the button, so the button stays locked for
        /// about three seconds.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            // Resetting countdown to 2 here lets the next reprint start the same sequence again.
            if (countdown == 0)
            {
                RePrintText = "重打";
                countdown = 2;
                IsRePrintEnabled = true;
                _timer.Stop();
            }
            else
            {
                RePrintText = countdown.ToString();
                countdown--;
            }
        }
        #endregion

        #region 绑定属性
        /// <summary>
        /// 消费金额
        /// </summary>
        public string OrderPrice
        {
            get { return orderPrice; }
            set
            {
                orderPrice = value;
                RaisePropertyChangedEvent("OrderPrice");
            }
        }
        #endregion

        /// <summary>
        /// Called once from the constructor, after the subscription is registered.
        /// </summary>
        private void InitCommand()
        {
            //重打
            RePrintCommand = new RelayCommand (() =>
            {
                // The action "re_seat_check" and the current order id form the print request.
                var dto = new RequestCPrintersManagerCallPrintDTO { Action = "re_seat_check", OrderId = _orderId };
                string result;
                // Excute returns success and hands back the response text in result, which is
                // shown to the user on failure.
                if (dto.Excute(dto, out result, UrlPathInfo.Instance.CPrintersManagerCallPrint))
                {
                    this.eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                    IsRePrintEnabled = false;
                    // The button is disabled and the countdown starts only when the request
                    // succeeds.
                    _timer.Start();
                }
                else
                {
                    HttpBaseHelper.Instance.ShowMessage(result, "提示");
                    return;
                }
            });

            //返回
            ReturnHallViewCommand = new RelayCommand (() =>
            {
                // Disposes the timer before leaving, so a running countdown stops along with the
                // screen.
                Dispose();
                eventAggregator.GetEvent<ReturnMainViewEvent>().Publish("");
            });

            //打印发票
            InvoicePrintCommand = new RelayCommand (() =>
            {
                //发布打印发票界面需要的消息
                var eventAggregator = this.eventAggregator.GetEvent<WpfClientMessageEvent>();
                // The invoice screen receives the raw _realPrice, not the labelled
                // PreviewData.RealPrice.
                var msgEventArg = new WpfClientMessageEventArg("ShowPrintInvoice");
                msgEventArg.MessageData.orderId = _orderId;
                msgEventArg.MessageData.realPrice = _realPrice;
                msgEventArg.MessageData.sn = _sn;
                eventAggregator.Publish(msgEventArg);
            });
        }

        /// <summary>
        /// Runs the cleanup through Dispose(true) and removes this object from the finalizer queue.
        /// </summary>
        public void Dispose()
        {
            // Call the overload that contains all of the cleanup activities. 
            // Pass true for disposing = true since this is a normal cleanup call. 
            this.Dispose(true);
            // Suppress later calls to the finalizer.
            System.GC.SuppressFinalize(this);
        }

        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Managed cleanup runs only on an explicit Dispose call, not from a finalizer.
            if (disposing)
            {
                //Clean up managed objects by calling their Dispose() methods.
                if (_timer != null)
                {
                    _timer.Dispose();
                }
                // Setting the timer to null keeps a second Dispose call from disposing it again.
                _timer = null;
            }
        }

        #region 绑定属性
        public string RePrintText
        {
            get { return rePrintText; }
            set
            {
                rePrintText = value;
                RaisePropertyChangedEvent("RePrintText");
            }
        }

        /// <summary>
        /// 重打按钮是否可用
        /// </summary>
        public bool IsRePrintEnabled
        {
            get { return isRePrintEnabled; }
            set { isRePrintEnabled = value; RaisePropertyChangedEvent("IsRePrintEnabled"); }
        }

        public string TotalDiscount
        {
            get { return totaldiscount; }
            set { totaldiscount = value; RaisePropertyChangedEvent("TotalDiscount"); }
        }

        /// <summary>
        /// 外卖金额是否可见
        /// </summary>
        public Visibility ShowDeliverPrice
        {
            get { return showDeliverPrice; }
            set { showDeliverPrice = value; RaisePropertyChangedEvent("ShowDeliverPrice"); }
        }

        /// <summary>
        /// 返回大厅的命令
        /// </summary>
        public ICommand ReturnHallViewCommand { get; set; }

        /// <summary>
        /// 打印发票的命令
        /// </summary>
        public ICommand InvoicePrintCommand { get; set; }
        /// <summary>
        /// Notifies the view on replacement only, so the label changes made later in the handler
        /// are not announced through this property.
        /// </summary>
        public RespondCheckOutSubmitDTOViewModel RespondCheckOutSubmitDTOViewModel
        {
            get
            {
                return respondCheckOutSubmitDTOViewModel;
            }

            set
            {
                respondCheckOutSubmitDTOViewModel = value;
                RaisePropertyChangedEvent("RespondCheckOutSubmitDTOViewModel");
            }
        }

        /// <summary>
        /// 重打命令
        /// </summary>
        public ICommand RePrintCommand { get; set; }
        #endregion
    }
}
