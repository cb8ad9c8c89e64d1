/*
 * Drives the table deposit dialog: it is filled from the dynamic MessageObject, lets the cashier
 * enter an amount and pick a pay type, records the deposit, and then switches to a result panel. A
 * caller sets MessageObject and then calls InitEventAggregator, which stores the desk name, order
 * id and seat model and loads the pay types; EnsureCommand relies on those fields. Custom and cash
 * payments are written straight through OrderService. The scan option hands the order id and
 * amount to an EarnestQRCodePayWin dialog and waits on its result. After a successful payment a
 * receipt is printed and the order is synced.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.DataTransportObject.PayModel;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.Tool.ViewTool;
using LorveZo.WpfClient.Booter.Shell.View;
using LorveZo.WpfClient.Transport.ClientService;
using MiviDor.PrintHelper;

namespace LorveZo.WpfClient.Booter.Shell.ViewModel
{
    /// <summary>
    /// 桌位订金付款
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class EarnestChooseWinViewModel : PopWindowViewModelBase
    {
        private IEventAggregator eventAggregator = null;
        private List<PayTypeModel> _payTypes;

        public List<PayTypeModel> PayTypes
        {
            get { return _payTypes; }
            set
            {
                _payTypes = value;
                this.RaisePropertyChangedEvent("PayTypes");
            }
        }

        private PayTypeModel _selectPayType;

        public PayTypeModel SelectPayType
        {
            get { return _selectPayType; }
            set
            {
                _selectPayType = value;
                this.RaisePropertyChangedEvent("SelectPayType");
            }
        }

        /// <summary>
        /// These three fields stay empty until InitEventAggregator copies them out of
        /// MessageObject; EnsureCommand parses _orderId with int.Parse and writes the refreshed
        /// total deposit into _seatModel.
        /// </summary>
        private string eatingName;
        private string _orderId;
        private SeatModel _seatModel;
        /// <summary>
        /// Read through dynamic binding, so DeskName, OrderId and SeatDTOViewModel are only
        /// resolved at run time inside InitEventAggregator, and OrderId must convert to a string
        /// holding an integer.
        /// </summary>
        public dynamic MessageObject = null;//订金窗口需要的参数

        /// <summary>
        /// 初始化模块ViewModel
        /// </summary>
        [ImportingConstructor]
        public EarnestChooseWinViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;//注入服务聚合器
            this.serviceLocator = serviceLocator;  //注入服务定位器
            InitCommand();
            // The merchant address is fetched once and kept in SystemValue, so later dialogs skip
            // the call; PrintEarnestRecord puts it on every receipt.
            if (string.IsNullOrEmpty(SystemValue.MerchantAddress))
            {
                SystemValue.MerchantAddress = UserService.GetMerchantAddress();
            }
        }

        private void InitCommand()
        {
            // The window is not closed here: the command publishes a CloseEarnestChooseWin
            // message, and whatever listens on WpfClientMessageEvent does the closing.
            this.EarnestPayClosed = new RelayCommand(() =>
            {
                eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("CloseEarnestChooseWin"));
            });
            //确认
            this.EnsureCommand = new RelayCommand(() =>
            {
                // An empty amount or text that is not a number stays 0 and is rejected below.
                decimal earnest = 0;
                if (!string.IsNullOrEmpty(this.RechargeAmount))
                {
                    decimal.TryParse(RechargeAmount, out earnest);
                }
                // Negative amounts are rejected as well, e.g. "-5" parses to -5 and fails this
                // check, so only a positive deposit goes on.
                if (earnest <= 0)
                {
                    HttpBaseHelper.Instance.ShowMessage("请输入订金", "提示");
                    return;
                }
                if (SelectPayType == null)//没有选择支付方式
                {
                    // Returns without any prompt, and the dialog stays on the choose panel.
                    return;
                }
                // Looked up before the branch; it is only used for the receipt printed on success.
                string sn = OrderService.GetOrderSnById(this._orderId);
                bool isSuccess = false;
                //桌位订金支付  更新桌位订单表 
                if (SelectPayType.CustomPayTypeId > 0) //自定义支付方式
                {
                    // A custom type is matched by its id before any alias is checked, so a custom
                    // type takes this branch whatever its alias; its id goes in as the payment id.
                    OrderService.AddEarnestPriceRecord(this._orderId, earnest, "custom", SelectPayType.CustomPayTypeId, "桌位订金支付");
                    OrderService.UpdateSeatOrderEarnest(int.Parse(this._orderId), earnest, "桌位自定义方式支付订金");
                    isSuccess = true;
                    this.GetAmount = RechargeAmount;
                }
                else if (SelectPayType.PayTypeAlias == "cash") //现金支付
                {
                    // Cash is recorded with payment id 1: first as a price record, then as an
                    // update of the seat order's deposit by the same amount.
                    OrderService.AddEarnestPriceRecord(this._orderId, earnest, "cash", 1, "桌位订金支付");
                    OrderService.UpdateSeatOrderEarnest(int.Parse(this._orderId), earnest, "桌位现金支付订金");
                    isSuccess = true;
                    this.GetAmount = RechargeAmount;
                }
                else if (SelectPayType.PayTypeAlias == "wxOrAli")
                {
                    try
                    {
                        // The scan window is resolved from the service locator and shown modally;
                        // this branch writes no deposit records itself and goes only by the
                        // dialog's result.
                        EarnestQRCodePayWin payWin = this.serviceLocator.GetInstance<EarnestQRCodePayWin>();
                        payWin.DataSource.OrderId = _orderId;
                        payWin.DataSource.FinalPrice =(double)earnest;
                        // ShowDialog returns a nullable bool, and .Value throws if it is null;
                        // that exception lands in the catch below with isSuccess still false.
                        var isPaySuccess = payWin.ShowDialog().Value;
                        this.PayResultInfo = string.Format("扫码付订金{0}", isPaySuccess == true ? "成功" : "失败");
                        isSuccess = isPaySuccess == true ? true : false;
                        // On success GetAmount shows the entered text; on failure it shows "0".
                        this.GetAmount = isPaySuccess == true ? RechargeAmount.ToString() : "0";
                    }
                    catch (Exception ex)
                    {
                        SysLogsManager.Instance.AddLogs(ex.StackTrace + "  " + ex.Message);
                    }
                }
                // Runs whatever the branch outcome, so the seat model shows the total deposit
                // stored for the order rather than this payment alone.
                _seatModel.Earnest = OrderService.GetOrderTotalEarnest(_orderId);
                // Replaces any text the scan branch set; if the alias matched no branch, isSuccess
                // stays false and the failure text is shown.
                this.PayResultInfo = isSuccess ? "付订金成功" : "付订金失败";
                // The two panels are switched together, so only the result panel is visible after
                // confirming.
                ShowChoosePayType = Visibility.Collapsed;
                ShowPayResultModule = Visibility.Visible;
                if (isSuccess == true)
                {
                    // Printing comes before the sync; PrintEarnestRecord catches its own errors,
                    // so a printer failure does not stop the sync call.
                    PrintEarnestRecord(this.EatingName, this._seatModel.CurrentNumber, sn, SystemValue.UserName,SelectPayType.PayTypeName,earnest);
                    CommonServices.PhpOrderSync(this._orderId);
                }
            });
        }

        /// <summary>
        /// 添加订单价格记录
        /// </summary>
        private void AddEarnestPriceRecord(decimal earnest,string payType,int paymentId,string log)
        {
            // Builds a deposit price record tied to the seat_order table with the reservation
            // action, marked unsynced and undeleted, for the logged-in cashier. The int.Parse
            // below throws before anything is saved if the order id is not numeric.
            var model = new OrderPriceRecord()               //添加到价格统计记录表
            {
                PayType = payType,
                PaymentId = paymentId,
                IsSyn = 0,
                Value = earnest,
                Action = "reservation",
                Table = "seat_order",
                PrimaryId = 0,
                Log = log,
                CashierId = SystemValue.LoginAdminerId,
                IsDelete = 0,
                RefundNum = 0
            };
            model.OrderId = int.Parse(this._orderId);
            OrderService.AddOrderPriceRecord(model);
        }

        /// <summary>
        /// 打印订金支付记录
        /// </summary>
        private void PrintEarnestRecord(string deskName, string personNum, string sn,string operatorName,string payType,decimal earnest)
        {
            // Each line ends with a newline, the payee shown is SystemValue.RealName, and the time
            // is taken when the receipt is built, in year-month-day hour:minute:second form.
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append("单据来源：收银机\n");
            strBuilder.AppendFormat("桌位：{0}\n", deskName);
            strBuilder.AppendFormat("就餐人数：{0}\n", personNum);
            strBuilder.AppendFormat("单号：{0}\n", sn);
            strBuilder.AppendFormat("收款人：{0}\n", SystemValue.RealName);
            strBuilder.AppendFormat("收款方式：{0}\n", payType);
            // Uses the decimal's default text, which keeps the entered scale: "50" prints as 50
            // and "50.00" prints as 50.00.
            strBuilder.AppendFormat("订金金额：¥ {0}\n", earnest);
            strBuilder.AppendFormat("收款时间：{0}\n", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            strBuilder.AppendFormat("地址：{0}\n", SystemValue.MerchantAddress);
            strBuilder.AppendFormat("电话：{0}\n", SystemValue.CMerchantTel);
            try
            {
                // Errors are logged with a prefix and not rethrown, so the caller carries on.
                PrintHelper.PrintEarnestRecord(strBuilder.ToString(), SystemValue.MerchantName);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("PrintEarnestRecord: " + ex.Message);
            }
        }

        /// <summary>
        /// 初始化事件聚合器
        /// </summary>
        public void InitEventAggregator()
        {
            // Without a message object the dialog keeps its previous state, so the caller must set
            // MessageObject before calling this.
            if (MessageObject == null)
            {
                return;
            }
            try
            {
                this.EatingName = MessageObject.DeskName;
                this._orderId = MessageObject.OrderId;
                // The cast is checked at run time on the dynamic value; a value of another type
                // throws and is caught below.
                this._seatModel = (SeatModel)MessageObject.SeatDTOViewModel;
                PayTypes = PayTypeService.GetPayTypes();
                // The first pay type is preselected, so EnsureCommand's null check passes by
                // default; an empty list throws here, the catch below takes it, and the two
                // visibility flags stay unset.
                SelectPayType = PayTypes[0];
                // Resets the panels to the choose state; EnsureCommand flips them to the result
                // state after a payment.
                ShowChoosePayType = Visibility.Visible;
                ShowPayResultModule = Visibility.Collapsed;
            }
            catch (Exception)
            {
            }
        }

        public string EatingName
        {
            get { return eatingName; }
            set
            {
                eatingName = value;
                this.RaisePropertyChangedEvent("EatingName");
            }
        }

        private string _payResultInfo;
        //支付结果状态
        public string PayResultInfo
        {
            get { return _payResultInfo; }
            set
            {
                _payResultInfo = value;
                this.RaisePropertyChangedEvent("PayResultInfo");
            }
        }

        private string _getAmount;

        /// <summary>
        /// 实收金额
        /// </summary>
        public string GetAmount
        {
            get { return _getAmount; }
            set
            {
                _getAmount = value;
                this.RaisePropertyChangedEvent("GetAmount");
            }
        }

        /// <summary>
        /// Holds the raw text bound to the amount input, which EnsureCommand parses; GetAmount only
        /// copies it after a payment.
        /// </summary>
        string rechargeAmount;
        /// <summary>
        /// 充值金额
        /// </summary>
        public string RechargeAmount
        {
            get { return rechargeAmount; }
            set
            {
                rechargeAmount = value;
                this.RaisePropertyChangedEvent("RechargeAmount");
            }
        }

        private Visibility _showChoosePayType;

        /// <summary>
        /// 是否显示选择支付方式
        /// </summary>
        public Visibility ShowChoosePayType
        {
            get { return _showChoosePayType; }
            set
            {
                _showChoosePayType = value;
                this.RaisePropertyChangedEvent("ShowChoosePayType");
            }
        }

        private Visibility _showPayResultModule;
        /// <summary>
        /// 是否显示支付结果模块
        /// </summary>
        public Visibility ShowPayResultModule
        {
            get { return _showPayResultModule; }
            set
            {
                _showPayResultModule = value;
                this.RaisePropertyChangedEvent("ShowPayResultModule");
            }
        }

        /// <summary>
        /// 确定按钮
        /// </summary>
        public ICommand EnsureCommand { get; set; }

        /// <summary>
        /// 订金窗口要关闭 通知WIN
        /// </summary>
        public ICommand EarnestPayClosed { get; set; }
    }
}
