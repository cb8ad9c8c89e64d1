/*
 * Drives the receipt screen shown after a successful checkout. A message keyed
 * "SendCheckOutSuccessedBillViewMessages" carries the order id, payment type and a serialized
 * checkout result. Its handler deserializes and maps that result, rewrites the preview amounts as
 * labelled display strings and, when more than one monitor is attached, forwards a summary to the
 * second screen. The commands built afterwards use the order id, serial number and unformatted
 * real price saved by that handler. Reprint calls the print service and starts a one-second
 * DispatcherTimer that locks the button through a short countdown; invoice print publishes the
 * saved values; return publishes a navigation event.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Threading;
using System.Windows.Input;
using AutoMapper;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;

namespace WpfClient.Modules.HallModule.ViewModel
{
    /// <summary>
    /// 结账成功小票
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class CheckOutSuccessedBillViewModel : ScViewModelBase
    {
        private readonly IEventAggregator eventAggregator;
        /// <summary>
        /// Static, so one countdown is shared by every instance of this view model; the tick
        /// handler counts it down from 2 and puts it back to 2 when it reaches 0.
        /// </summary>
        public static int countdown = 2;

        [ImportingConstructor]
        public CheckOutSuccessedBillViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;

           
            // Starts as an empty string, so a reprint issued before any checkout message arrives
            // sends an empty order id rather than null.
            _orderId = string.Empty;
            // The timer is only configured here; a successful reprint starts it, and as a
            // DispatcherTimer its Tick runs on the dispatcher thread once per second.
            timer.Tick += timer_Tick;
            timer.Interval = TimeSpan.FromSeconds(1);


            // Receives the checkout result for this screen; all the display strings below are
            // rebuilt from each new message.
            eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SendCheckOutSuccessedBillViewMessages", x =>
                                                                            {
                                                                                try
                                                                                {
                                                                                    // Each new receipt makes the reprint button usable
                                                                                    // again and restores its caption.
                                                                                    IsRePrintEnabled = true;
                                                                                    RePrintText = "重打";
                                                                                    WpfClientMessageEventArg = x.MessageData.Args;
                                                                                    _orderId = WpfClientMessageEventArg.MessageData.OrderId;
                                                                                    // The serialized Model payload is turned into a
                                                                                    // RespondCheckOutSubmitDTO and then mapped onto the
                                                                                    // view model type bound by the screen.
                                                                                    var model = SingleJsonConvertHelper.Instance.ConvertToJson<RespondCheckOutSubmitDTO>(WpfClientMessageEventArg.MessageData.Model);
                                                                                    RespondCheckOutSubmitDTOViewModel = Mapper.DynamicMap<DtoMapDtoModel.RespondCheckOutSubmitDTOViewModel>(model);
                                                                                    string cost;
                                                                                    string price;
                                                                                    // The pay type sets the caption, the verb shown
                                                                                    // before the amount and which amount is shown:
                                                                                    // "ious" shows 0.00, and every other type shows the
                                                                                    // raw FinalPrice.
                                                                                    if (WpfClientMessageEventArg.MessageData.PayType == "ious")
                                                                                    {
                                                                                        BillPayType = "结账方式：挂账";
                                                                                        cost = "收款";
                                                                                        // For this pay type nothing is taken at checkout, so
                                                                                        // the shown amount is a fixed zero rather than
                                                                                        // FinalPrice.
                                                                                        price = "0.00";
                                                                                    }
                                                                                    else if (WpfClientMessageEventArg.MessageData.PayType == "card")
                                                                                    {
                                                                                        BillPayType = "结账方式：会员卡";
                                                                                        cost = "扣款";
                                                                                        price = RespondCheckOutSubmitDTOViewModel.PreviewData.FinalPrice;
                                                                                    }
                                                                                    else if (WpfClientMessageEventArg.MessageData.PayType == "bank")
                                                                                    {
                                                                                        BillPayType = "结账方式：银行卡";
                                                                                        cost = "扣款";
                                                                                        price = RespondCheckOutSubmitDTOViewModel.PreviewData.FinalPrice;
                                                                                    }
                                                                                    else if (WpfClientMessageEventArg.MessageData.PayType == "wxpay")
                                                                                    {
                                                                                        BillPayType = "结账方式：微支付";
                                                                                        cost = "收款";
                                                                                        price = RespondCheckOutSubmitDTOViewModel.PreviewData.FinalPrice;
                                                                                    }
                                                                                    else if (WpfClientMessageEventArg.MessageData.PayType == "alipay")
                                                                                    {
                                                                                        BillPayType = "结账方式：支付宝";
                                                                                        cost = "收款";
                                                                                        price = RespondCheckOutSubmitDTOViewModel.PreviewData.FinalPrice;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        // Any pay type not matched above, including null, is
                                                                                        // treated as a deposit refund to the member card.
                                                                                        BillPayType = "退还方式：会员卡";
                                                                                        cost = "退订金";
                                                                                        price = RespondCheckOutSubmitDTOViewModel.PreviewData.FinalPrice;
                                                                                    }

                                                                                    // Sn and the still-numeric RealPrice are saved for
                                                                                    // the invoice command before RealPrice is replaced
                                                                                    // by its labelled text further down.
                                                                                    _sn = RespondCheckOutSubmitDTOViewModel.Sn;
                                                                                    _realPrice = RespondCheckOutSubmitDTOViewModel.PreviewData.RealPrice;
                                                                                    // double.Parse throws on text that is not a number
                                                                                    // in the current culture; the catch below then logs
                                                                                    // it, and any properties already set keep their new
                                                                                    // values.
                                                                                    double totalPrice = double.Parse(RespondCheckOutSubmitDTOViewModel.PreviewData.TotalPrice);
                                                                                    var packingCharges = WpfClientMessageEventArg.MessageData.PackingCharges;
                                                                                    double fuckPrice = double.Parse(RespondCheckOutSubmitDTOViewModel.PreviewData.FuckPrice);
                                                                                    double earnest = double.Parse(RespondCheckOutSubmitDTOViewModel.PreviewData.Earnest);
                                                                                    // "N" formatting adds group separators and two
                                                                                    // decimals in the current culture, e.g. 1234.5
                                                                                    // becomes "1,234.50" in en-US.
                                                                                    RespondCheckOutSubmitDTOViewModel.PreviewData.TotalPrice = "订单金额：" + totalPrice.ToString("N");
                                                                                    RespondCheckOutSubmitDTOViewModel.PreviewData.FinalPrice = "实收金额：" + fuckPrice.ToString("N");
                                                                                    // The receivable is FuckPrice minus the deposit,
                                                                                    // clamped at zero. For example, FuckPrice 85 and
                                                                                    // Earnest 20 give 65.00, while Earnest 90 gives 0.00
                                                                                    // instead of -5.00.
                                                                                    RespondCheckOutSubmitDTOViewModel.PreviewData.RealPrice = "应收金额：" + (fuckPrice - earnest > 0 ? fuckPrice - earnest : 0).ToString("N");
                                                                                    RespondCheckOutSubmitDTOViewModel.PreviewData.Earnest = "订金：" + earnest.ToString("N");
                                                                                    // The discount is TotalPrice minus FuckPrice,
                                                                                    // clamped at zero. For example, 100 and 85 give
                                                                                    // "15.00".
                                                                                    TotalDiscount = "优惠总额：" + ((totalPrice - fuckPrice) > 0 ? (totalPrice - fuckPrice) : 0).ToString("N");
                                                                                    // price was read before FinalPrice was overwritten
                                                                                    // with labelled text, so it is still numeric here;
                                                                                    // parsing FinalPrice at this point would fail.
                                                                                    RespondCheckOutSubmitDTOViewModel.PreviewData.RoundPrice = cost + "：" + double.Parse(price).ToString("N");
                                                                                    // The member-discount slot shows the same labelled
                                                                                    // total discount text.
                                                                                    RespondCheckOutSubmitDTOViewModel.PreviewData.MemberDiscount = TotalDiscount;
                                                                                    // No change amount is shown on this receipt.
                                                                                    RespondCheckOutSubmitDTOViewModel.PreviewData.ChangePrice = string.Empty;



                                                                                    // The summary is published only when more than one
                                                                                    // screen is attached; it reuses the labelled strings
                                                                                    // built above.
                                                                                    if (System.Windows.Forms.Screen.AllScreens.Length > 1)
                                                                                    {
                                                                                        var weChatMessageEvent = this.eventAggregator.GetEvent<WpfClientMessageEvent>();
                                                                                        var weChatMessageEventArg = new WpfClientMessageEventArg("SecondScreenCheckoutInfo");
                                                                                        weChatMessageEventArg.MessageData.Change = RespondCheckOutSubmitDTOViewModel.PreviewData.ChangePrice;
                                                                                        weChatMessageEventArg.MessageData.Discount = RespondCheckOutSubmitDTOViewModel.PreviewData.MemberDiscount;
                                                                                        weChatMessageEventArg.MessageData.Collection_amount = RespondCheckOutSubmitDTOViewModel.PreviewData.RoundPrice;
                                                                                        weChatMessageEvent.Publish(weChatMessageEventArg);
                                                                                    }


                                                                                }
                                                                                catch (Exception exception)
                                                                                {
                                                                                    // Failures while building the receipt are only
                                                                                    // logged; the handler does not rethrow.
                                                                                    SystemValue.RecordAlertInfoLog(
                                                                                        exception.StackTrace,
                                                                                        exception.Message,
                                                                                        false);
                                                                                }
                                                                            }, true);

            // The commands are created after the subscription so they can read the fields that the
            // handler fills in.
            InitCommand();

        }

        /// <summary>
        /// 定时器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void timer_Tick(object sender, EventArgs e)
        {
            // Starting from 2, the first tick shows "2", the second shows "1", and the third
            // restores the caption, re-enables the button and stops the timer, roughly three
            // seconds in all.
            if (countdown == 0)
            {
                RePrintText = "重打";
                countdown = 2;
                IsRePrintEnabled = true;
                timer.Stop();
            }
            else
            {
                RePrintText = Convert.ToString(countdown);
                countdown--;
            }
        }

        /// <summary>
        /// 订单金额
        /// </summary>
        public string OrderPrice
        {
            get
            {
                return orderPrice;
            }
            set
            {
                orderPrice = value;
                RaisePropertyChangedEvent("OrderPrice");
            }
        }

        /// <summary>
        /// 支付类型
        /// </summary>
        public string BillPayType
        {
            get
            {
                return billPayType;
            }
            set
            {
                billPayType = value;
                RaisePropertyChangedEvent("BillPayType");
            }
        }

        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommand()
        {
            //重打
            RePrintCommand = new RelayCommand(() =>
            {
                // Asks the print manager to reprint this order's receipt using the order id from
                // the last checkout message.
                var callPrint = new RequestCPrintersManagerCallPrintDTO
                {
                    Action = "re_seat_check",
                    OrderId = _orderId
                };

                string msg;
                // On failure, msg receives the text shown to the user; on success, the button
                // stays locked until the countdown ends.
                if (ExcuteExtenssion.Excute(callPrint, callPrint, out msg, UrlPathInfo.Instance.CPrintersManagerCallPrint))
                {
                    // Also triggers printing in this client once the server call has succeeded.
                    eventAggregator.GetEvent<InvokePrintEvent>().Publish(true); // 控制台打印
                    IsRePrintEnabled = false;
                    timer.Start();
                }
                else
                {
                    HttpBaseHelper.Instance.ShowMessage(msg, "提示");
                }
            });


            //返回开台界面
            ReturnHallViewCommand = new RelayCommand(() =>
            {
                // Publishes an empty payload; subscribers use the event itself as the signal to go
                // back to the hall view.
                eventAggregator.GetEvent<ReturnMainViewEvent>().Publish("");
            });

            //发票打印
            InvoicePrintCommand = new RelayCommand(() =>
            {               
                // Hands the invoice dialog the order id, serial number and unformatted real price
                // saved from the last checkout message.
                var weChatMessageEvent = this.eventAggregator.GetEvent<WpfClientMessageEvent>();
                var weChatMessageEventArg = new WpfClientMessageEventArg("ShowPrintInvoice");
              
                weChatMessageEventArg.MessageData.orderId=_orderId;
                weChatMessageEventArg.MessageData.realPrice = _realPrice;
                weChatMessageEventArg.MessageData.sn = _sn;
                  
                weChatMessageEvent.Publish(weChatMessageEventArg);
            });


        }

        /// <summary>
        /// 重打按钮文字
        /// </summary>
        public string RePrintText
        {
            set
            {
                rePrintText = value;
                RaisePropertyChangedEvent("RePrintText");
            }
            get
            {
                return rePrintText;
            }
        }
        /// <summary>
        /// 重打按钮是否可用
        /// </summary>
        public bool IsRePrintEnabled
        {
            // Bound to the reprint button; it is turned off by a successful reprint and back on by
            // the timer or by a new checkout message.
            set
            {
                isRePrintEnabled = value;
                RaisePropertyChangedEvent("IsRePrintEnabled");
            }
            get
            {
                return isRePrintEnabled;
            }
        }

        /// <summary>
        /// 总的优惠费用
        /// </summary>
        public string TotalDiscount
        {
            set
            {
                totaldiscount = value;
                RaisePropertyChangedEvent("TotalDiscount");
            }
            get
            {
                return totaldiscount;
            }
        }

        /// <summary>
        /// 返回开台页面
        /// </summary>
        public ICommand ReturnHallViewCommand { get; set; }

        /// <summary>
        /// 发票打印
        /// </summary>
        public ICommand InvoicePrintCommand { get; set; }

        /// <summary>
        /// 预览
        /// </summary>
        public DtoMapDtoModel.RespondCheckOutSubmitDTOViewModel RespondCheckOutSubmitDTOViewModel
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
        /// 重打
        /// </summary>
        public ICommand RePrintCommand { get; set; }

        #region 字段

        /// <summary>
        /// Per-instance timer that drives the reprint countdown; it reads and writes the static
        /// countdown field.
        /// </summary>
        private readonly DispatcherTimer timer = new DispatcherTimer();
        private string _orderId;
        private string _sn;
        /// <summary>
        /// Holds the numeric RealPrice captured before formatting; it stays empty until a checkout
        /// message arrives.
        /// </summary>
        private string _realPrice = "";
        private string orderPrice;
        private string billPayType;
        private string rePrintText;
        private bool isRePrintEnabled;
        private string totaldiscount;
        /// <summary>
        /// The most recent checkout message; the handler reads the order id, pay type and model
        /// from it.
        /// </summary>
        private WpfClientMessageEventArg WpfClientMessageEventArg;
        private DtoMapDtoModel.RespondCheckOutSubmitDTOViewModel respondCheckOutSubmitDTOViewModel;
        #endregion
    }
}
