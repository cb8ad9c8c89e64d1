/*
 * A view model for the popup shown after a checkout succeeds. It builds labelled payment and price
 * text from a "SendCheckOutSuccessedUnitViewMessages" message received through the Prism event
 * aggregator, and it copies the server's checkout response into RespondCheckOutSubmitDTOViewModel.
 * The handler stores the order id, daily number and raw real price. The invoice and reprint
 * commands then read those values, so they act on the last message handled. A successful reprint
 * disables the button and starts a one-second DispatcherTimer, whose timer_Tick counts down and
 * then re-enables it.
 */
using System;
using System.Collections.Generic;
using LorveZo.DataTransportObject.Hall;
using LorveZo.Tool.DataTool;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using DtoMapDtoModel;
using System.Collections.ObjectModel;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.JsonConvertTool;
using System.Windows.Threading;
using System.Windows.Forms;
using AutoMapper;

namespace WpfClient.Modules.HallModule.ViewModel
{
    /// <summary>
    /// 结账成功后弹出的单元视图model
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export]
    public class CheckOutSuccessedUnitViewModel : ScViewModelBase
    {
        /// <summary>
        /// Static, so every instance shares one countdown. A full run takes three ticks: the first
        /// shows "2" and moves the count to 1, the second shows "1" and moves it to 0, and the
        /// third restores the label, resets the count to 2, re-enables the button and stops the
        /// timer.
        /// </summary>
        public static int countdown=2;

        #region 字段

        private IEventAggregator eventAggregator;//事件订阅声明
        private String _orderId;//订单Id
        private String _sn;//当日订单号


       
        /// <summary>
        /// Holds the raw RealPrice from the server, captured before the handler overwrites
        /// PreviewData.RealPrice with labelled text; the invoice command sends this unlabelled
        /// value.
        /// </summary>
        private String _realPrice = "";

        private String money;//现金金额

        /// <summary>
        /// The handler clears and refills this same instance rather than replacing it, so bound
        /// lists see the change through collection notifications.
        /// </summary>
        public ObservableCollection<PayTypeDTOViewModel> _usePayTypes;//支付方式实体集合

        private String smallPay;//小额支付

        private String memberCard;//会员卡

        private String rePrintText;
        private bool isRePrintEnabled;

        private String totaldiscount; //优惠额

        /// <summary>
        /// Holds the most recent message argument; the handler reads every amount through it.
        /// </summary>
        private WpfClientMessageEventArg WpfClientMessageEventArg;

      
        /// <summary>
        /// 完成结账或者后台结账推送数据的后服务器返回的响应DTO封装实体
        /// </summary>
        private RespondCheckOutSubmitDTOViewModel respondCheckOutSubmitDTOViewModel;

        /// <summary>
        /// A DispatcherTimer raises Tick on the dispatcher of the thread that built this instance,
        /// so the countdown can set bound properties directly.
        /// </summary>
        DispatcherTimer timer = new DispatcherTimer();

        #endregion


        #region 构造方法

        /// <summary>
        /// MEF supplies the aggregator and service locator; NonShared means each import gets a new
        /// instance, each with its own subscription and timer.
        /// </summary>
        [ImportingConstructor]
        public CheckOutSuccessedUnitViewModel(IEventAggregator eventAggregator,IServiceLocator serviceLocator)
        {
            _usePayTypes = new ObservableCollection<PayTypeDTOViewModel>();

            this.eventAggregator = eventAggregator;

            this.serviceLocator = serviceLocator;

            //初始化变量
            _orderId = String.Empty;

           

        

            // The timer is only wired here; RePrintCommand starts it after a successful print
            // request.
            timer.Tick += timer_Tick;
            timer.Interval=TimeSpan.FromSeconds(1);

            this.eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SendCheckOutSuccessedUnitViewMessages", (a) =>
            {

                // Any exception in the handler is caught and discarded, for example double.Parse
                // failing on a null or non-numeric TotalPrice. Properties already set before the
                // failure keep their new values.
                try
                {

                    // Each new message re-enables reprint with its normal label, whatever state an
                    // earlier countdown left.
                    IsRePrintEnabled = true;
                    RePrintText = "重打";

                    WpfClientMessageEventArg = a.MessageData.Args;

                    _orderId = WpfClientMessageEventArg.MessageData.OrderId;

                #region co

                if (String.IsNullOrEmpty(WpfClientMessageEventArg.MessageData.Money))
                {
                    Money = String.Empty;
                }
                else
                {
                    double money = 0;
                    // TryParse leaves 0 when parsing fails, so non-numeric text still displays as
                    // a zero amount. "N" formats with the current culture's group separators and
                    // two decimals, e.g. 1234.5 becomes "1,234.50" under an en-US culture.
                    double.TryParse(WpfClientMessageEventArg.MessageData.Money, out money);

                    Money = "现金：" + money.ToString("N");
                }

                #endregion

                #region 会员卡

                if (String.IsNullOrEmpty(WpfClientMessageEventArg.MessageData.MemberMonty))
                {
                    MemberCard = String.Empty;
                }
                else
                {
                    double memberCard = 0;
                    // Same pattern as cash: a non-empty but non-numeric MemberMonty still shows a
                    // zero member-card amount.
                    double.TryParse(WpfClientMessageEventArg.MessageData.MemberMonty, out memberCard);

                    MemberCard = "会员卡：" + memberCard.ToString("N");
                }


                #endregion

                #region 小额支付

                if (String.IsNullOrEmpty(WpfClientMessageEventArg.MessageData.PosMoney))
                {
                    SmallPay = String.Empty;
                }
                else
                {
                    double smallPay = 0;
                    double.TryParse(WpfClientMessageEventArg.MessageData.PosMoney, out smallPay);

                    // Unlike cash and member card, the POS line is hidden unless the parsed amount
                    // is positive.
                    SmallPay = smallPay > 0 ? "POS：" + smallPay.ToString("N") : "";
                }


                #endregion


                if (!String.IsNullOrEmpty(WpfClientMessageEventArg.MessageData.OtherMoney))
                {
                        double otherMonty = 0;
                        double.TryParse(WpfClientMessageEventArg.MessageData.OtherMoney, out otherMonty);

                }

                #region 支付方式

                // Cleared before reading the new list, so payment types from an earlier checkout
                // never remain.
                this._usePayTypes.Clear();

                // The as cast yields null when PayModel is not a List<PayTypeDTOViewModel>, so the
                // collection then stays empty.
                List<PayTypeDTOViewModel> paytypes = WpfClientMessageEventArg.MessageData.PayModel as List<PayTypeDTOViewModel>;

                if (paytypes != null)
                {
                    paytypes.ForEach(x =>
                    {
                        double money = 0;
                        double.TryParse(x.KeyValue, out money);

                        // An entry is kept only when it has text, a positive Id and a positive
                        // parsed amount. For example, Name "X" with KeyValue "12.5" becomes
                        // "X：12.50".
                        if (!String.IsNullOrEmpty(x.KeyValue) && x.Id > 0 && money > 0)
                        {
                            string keyvalue = x.Name + "：" + money.ToString("0.00");

                            // A new entry is built so the source list keeps its raw KeyValue; only
                            // the display copy gets the labelled text, and KeyValueDouble is
                            // copied unchanged.
                            this.UsePayTypes.Add(new PayTypeDTOViewModel
                            {
                                Id = x.Id,

                                KeyValue = keyvalue,

                                KeyValueDouble = x.KeyValueDouble,

                                Name = x.Name
                            });
                        }
                    });
                }


                #endregion

                var jsonModel = WpfClientMessageEventArg.MessageData.Model;

                // Model is JSON text; it is deserialized to RespondCheckOutSubmitDTO and then
                // mapped by AutoMapper into the view model. The setter raises change notification
                // for the whole object.
                RespondCheckOutSubmitDTOViewModel = Mapper.Map<RespondCheckOutSubmitDTOViewModel>(SingleJsonConvertHelper.Instance.ConvertToJson<RespondCheckOutSubmitDTO>(jsonModel)); //上传时服务器响应得到的预览数据


                // Sn and RealPrice are saved before the preview fields below are replaced with
                // labelled display strings.
                this._sn = RespondCheckOutSubmitDTOViewModel.Sn;
                _realPrice = RespondCheckOutSubmitDTOViewModel.PreviewData.RealPrice;

                // These Parse calls throw on null or invalid text, which sends control to the
                // catch. Every preview field after the failure then keeps its server value.
                double TotalPrice = double.Parse(RespondCheckOutSubmitDTOViewModel.PreviewData.TotalPrice);

                var packingCharges = WpfClientMessageEventArg.MessageData.PackingCharges;

                double fuckPrice = double.Parse(RespondCheckOutSubmitDTOViewModel.PreviewData.FuckPrice);

                double earnestPrice =double.Parse(RespondCheckOutSubmitDTOViewModel.PreviewData.Earnest);

               
               RespondCheckOutSubmitDTOViewModel.PreviewData.Earnest = "订金："+earnestPrice.ToString("N");

                RespondCheckOutSubmitDTOViewModel.PreviewData.TotalPrice = "订单金额：" + TotalPrice.ToString("N");

                RespondCheckOutSubmitDTOViewModel.PreviewData.FinalPrice = "实收金额：" + fuckPrice.ToString("N");

                // The receivable is the parsed FuckPrice minus the deposit, floored at zero. With
                // FuckPrice 100 and Earnest 30 it shows 70.00; with 20 and 30 it shows 0.00.
                RespondCheckOutSubmitDTOViewModel.PreviewData.RealPrice ="应收金额："+ (fuckPrice - earnestPrice > 0 ? fuckPrice - earnestPrice : 0).ToString("N");

                // The server's DiscountTotal is shown as given unless it is empty or "0".
                // Otherwise the discount is TotalPrice − FuckPrice − Earnest, falling back to
                // TotalPrice − FuckPrice when that result is negative. With 150, 100 and 30 it is
                // 20.00; with 120, 100 and 30, −10 is negative, so 20.00 is shown.
                RespondCheckOutSubmitDTOViewModel.PreviewData.MemberDiscount = String.IsNullOrEmpty(RespondCheckOutSubmitDTOViewModel.PreviewData.DiscountTotal) || RespondCheckOutSubmitDTOViewModel.PreviewData.DiscountTotal == "0"  ? "优惠总额：" + (TotalPrice - fuckPrice - earnestPrice<0? TotalPrice - fuckPrice:TotalPrice - fuckPrice - earnestPrice).ToString("N") : "优惠总额：" + RespondCheckOutSubmitDTOViewModel.PreviewData.DiscountTotal;

                // Both fields are blanked, so the second-screen message below carries empty change
                // and collection amounts.
                RespondCheckOutSubmitDTOViewModel.PreviewData.RoundPrice = "";

                RespondCheckOutSubmitDTOViewModel.PreviewData.ChangePrice = "";

                    // Uses the Windows Forms screen list; the second-screen summary is published
                    // only when more than one display is attached.
                    if(Screen.AllScreens.Length>1)
                    {
                        WpfClientMessageEventArg secondScreenArg = new WpfClientMessageEventArg("SecondScreenCheckoutInfo");

                        secondScreenArg.MessageData.Change = RespondCheckOutSubmitDTOViewModel.PreviewData.ChangePrice;

                        secondScreenArg.MessageData.Discount = RespondCheckOutSubmitDTOViewModel.PreviewData.MemberDiscount;

                        secondScreenArg.MessageData.Collection_amount = RespondCheckOutSubmitDTOViewModel.PreviewData.RoundPrice;

                        this.eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(secondScreenArg);
                    }


                }
                catch (Exception)
                {

                    
                }
            }, true);
            //初始化命令
            InitCommand();


            
        }

        /// <summary>
        /// Driven once per second while running; see countdown for the full sequence.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            if(countdown==0)
            {
                RePrintText = "重打";

                countdown = 2;

                IsRePrintEnabled = true;

                timer.Stop();
            }
            else
            {
                RePrintText = countdown.ToString();
                countdown--;
            }
        }

        #endregion

        #region 属性

        /// <summary>
        /// 支付费用
        /// </summary>
        public String Money
        {
            get { return money; }
            set
            {
                money = value;
                RaisePropertyChangedEvent("Money");
            }
        }

       

        /// <summary>
        /// 使用的支付方式
        /// </summary>
        public ObservableCollection<PayTypeDTOViewModel> UsePayTypes
        {
            get { return _usePayTypes; }
            set { _usePayTypes = value; RaisePropertyChangedEvent("UsePayTypes"); }
        }

        /// <summary>
        /// 小额支付的金额
        /// </summary>
        public string SmallPay
        {
            get { return smallPay; }
            set
            {
                smallPay = value;
                RaisePropertyChangedEvent("SmallPay");
            }
        }

        /// <summary>
        /// 会员卡使用的金额
        /// </summary>
        public string MemberCard
        {
            get { return memberCard; }
            set
            {
                memberCard = value;
                RaisePropertyChangedEvent("MemberCard");
            }
        }

        #endregion


        #region 命令

        /// <summary>
        /// 重打印
        /// </summary>
        public System.Windows.Input.ICommand RePrintCommand { get; set; }

        /// <summary>
        /// 返回公共的主界面
        /// </summary>
        public System.Windows.Input.ICommand ReturnHallViewCommand { get; set; }

        /// <summary>
        /// 发票打印
        /// </summary>
        public System.Windows.Input.ICommand InvoicePrintCommand { get; set; }

        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommand()
        {

            #region 重打印

            // 重打印
            RePrintCommand = new RelayCommand(() =>
            {
                // Asks the print service to reprint the check for the current order; _orderId is
                // String.Empty until a message has been handled.
                RequestCPrintersManagerCallPrintDTO model = new RequestCPrintersManagerCallPrintDTO()
                {
                    Action = "re_seat_check",
                    OrderId = this._orderId
                };

                string message;

                // Excute returns success and fills message with the failure text. On failure the
                // message is shown and the button stays enabled, with no countdown.
                if (model.Excute(model, out message, UrlPathInfo.Instance.CPrintersManagerCallPrint))
                {
                    // On success it notifies listeners that printing was invoked, disables the
                    // button and starts the countdown that re-enables it.
                    this.eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);

                    IsRePrintEnabled = false;

                    timer.Start();

                }
                else
                    HttpBaseHelper.Instance.ShowMessage(message, "提示");
            });

            #endregion

            #region 返回大厅主界面

            // 返回大厅主界面
            ReturnHallViewCommand = new RelayCommand(() =>
            {
                // An empty string payload; the event itself signals the return to the hall view.
                this.eventAggregator.GetEvent<ReturnMainViewEvent>().Publish("");

            });

            #endregion

            #region 发票打印

            // Passes the id, raw real price and daily number from the last handled message to the
            // invoice view.
            InvoicePrintCommand = new RelayCommand(() =>
            {
                WpfClientMessageEvent wpfClientEvent = this.eventAggregator.GetEvent<WpfClientMessageEvent>();

                WpfClientMessageEventArg messageEventArg = new WpfClientMessageEventArg("ShowPrintInvoice");

                //订单Id
                messageEventArg.MessageData.orderId = this._orderId;

                //实收金额
                messageEventArg.MessageData.realPrice = this._realPrice;

                //订单流水号
                messageEventArg.MessageData.sn = this._sn;


                wpfClientEvent.Publish(messageEventArg);
            });

            #endregion
        }
        #endregion


        /// <summary>
        /// Bound to the reprint button; it holds the normal label or a countdown digit.
        /// </summary>
        public String RePrintText
        {
            get { return rePrintText; }
            set { rePrintText = value; RaisePropertyChangedEvent("RePrintText"); }
        }

        /// <summary>
        /// Set false after a successful reprint and true again by the timer or by the next message.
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

        #region 属性

        /// <summary>
        /// The handler assigns this before changing PreviewData fields in place; the change
        /// notification comes from this setter.
        /// </summary>
        public RespondCheckOutSubmitDTOViewModel RespondCheckOutSubmitDTOViewModel
        {
            get { return respondCheckOutSubmitDTOViewModel; }
            set
            {
                respondCheckOutSubmitDTOViewModel = value;
                RaisePropertyChangedEvent("RespondCheckOutSubmitDTOViewModel");
            }
        }
        #endregion


    }
}
