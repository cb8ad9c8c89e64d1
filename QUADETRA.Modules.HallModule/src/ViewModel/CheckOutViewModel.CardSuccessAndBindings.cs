/*
 * Finishes a completed checkout and holds the checkout screen's bindable state.
 * CheckoutSuccessForCard picks a success view from the payment type and resets the member, coupon
 * and point UI. It then publishes one message that carries the amounts, updates the customer
 * display and opens the cash drawer for cash payments. After that it clears vouchers, asks for
 * printing, writes an operation log and disposes the view model. The remaining properties raise
 * change notifications, and a few of them also drive related properties. ApplyPay sends a payment
 * type out as a message.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using DtoMapDtoModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorveZo.DataTransportObject.Hall;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using MiviDor.Printer;
using WpfClient.Modules.HallModule.View;
using LorveZo.Service.Core.Helpers;
namespace WpfClient.Modules.HallModule.ViewModel
{
    public sealed partial class CheckOutViewModel : ScViewModelBase, IDisposable
    {

        /// <summary>
        /// Runs after the server accepts a checkout; request supplies the pay type, split cash and
        /// log details, and jobjectStr is passed unchanged to the success view as its model.
        /// </summary>
        private void CheckoutSuccessForCard(RequestCheckOutSubmitDTO request, string jobjectStr)
        {
            isSnackCardCheckout = false;
            string checkType = request.CheckType;
            string uniteCash = request.UniteCash;
            // Default view for pay types not named below, such as "cash".
            string viewName = "CheckOutSuccessedView";

            if (checkType == "card" || checkType == "bank" ||
                checkType == "wxpay" || checkType == "alipay" || checkType == "ious")
            {
                viewName = "CheckOutSuccessedBillView";
            }
            else if (checkType == "unite" || checkType == "custom")
            {
                // Mixed ("unite") and custom payments show zero change; this zero is what gets
                // published below and sent to the customer display.
                ChargePrice = "0";
                viewName = "CheckOutSuccessedUnitView";
            }
            // Chained assignment: both overlay properties are collapsed in one statement.
            BlackOpacityVisible = EditPrivilegeVisible = Visibility.Collapsed;
            // Its setter also sets ShowGoRecharge, so the go-recharge entry is hidden as well.
            CancelMemberButtonVisible = Visibility.Collapsed;
            MemberInfo = YouHuiQuanInfo = PriviageInfo = "未使用";
            IsUsePointToCash = false;
            ShowPointToCash = Visibility.Collapsed;
            // Snack orders use their own message name; takeout orders use the hall message but set
            // IsTakeAway.
            var viewMessage = _industryType==IndustryType.Snack?"ShowSnackCheckOutSuccessedView":"ShowHallCheckOutSuccessedView";
            var eve = _eventAggregator.GetEvent<WpfClientMessageEvent>();
            WpfClientMessageEventArg arg = new WpfClientMessageEventArg(viewMessage);
            arg.MessageData.Model = jobjectStr;
            arg.MessageData.IsTakeAway = _industryType == IndustryType.Takeout;
            arg.MessageData.CurentView = viewName;
            arg.MessageData.PayType = checkType;
            arg.MessageData.Money = uniteCash;
            // The three split amounts of a mixed payment come from the view model's current Unite*
            // properties, not from the request.
            arg.MessageData.OtherMoney = UniteCustom;
            arg.MessageData.PosMoney = UniteBank;
            arg.MessageData.MemberMonty = UniteCard;
            arg.MessageData.PayModel = RespondCheckOutDTOViewModel.PayTypes;
            arg.MessageData.OrderId = _orderid;
            arg.MessageData.RealPrice = RealPrice;
            arg.MessageData.ChargePrice = ChargePrice;
            arg.MessageData.PackingCharges = CheckoutInitModel.PackingCharges;
            eve.Publish(arg);
            

            //自定义支付，输入了现金金额，打开钱箱

            CustomerShow(ChargePrice, 3);
            // && binds tighter than ||. A mixed payment opens the drawer when uniteCash is
            // non-empty and not "0", or when UniteCustom is not "0". Example: uniteCash "0" with
            // UniteCustom "20" opens it, while uniteCash "" with UniteCustom "0" does not.
            if (checkType == "cash" || (checkType == "unite" && (!string.IsNullOrEmpty(uniteCash) && uniteCash != "0" || UniteCustom != "0")))
                MiviDor.Printer.MoneyBox.OpenMoneyBoxByUsb((LorveZo.Tool.Config.ConfigManager.Instance.Config.PrinterName));
            if (Vouchers != null)
            {
                // Queued on the UI dispatcher at background priority, so the list is cleared after
                // this method returns, once the UI thread is free.
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                {
                        Vouchers.Clear();
                }));
            }
            // Asks subscribers of the print event to print.
            _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
            // A second, separate message signals snack checkout success through a ScanPayModel
            // whose Action field carries the success tag.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("SnackCardCheckoutSucess")
            {
                MessageData = new ScanPayModel()
                {
                    Action = "SnackCheckoutSucess"
                }
            });
            OperationlogModel operationlogModel = new OperationlogModel();
            operationlogModel.OperatorId = OperationLogService.GetLoginStuffId();
            // int.Parse throws a FormatException on a non-numeric or empty OrderId, and a null
            // OrderId throws an ArgumentNullException; either exception happens before any log is
            // written or Dispose runs.
            operationlogModel.OrderId = int.Parse(request.OrderId);
            operationlogModel.Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
            operationlogModel.ComeFrom = "pc";
            operationlogModel.AuthorizerId = 0;
            // On-account ("ious") checkouts are logged as type "gz" with the debtor's name,
            // contact, amount and note.
            if (request.CheckType == "ious")
            {
                operationlogModel.Type = "gz";
                operationlogModel.Content = string.Format("挂账人：{0}，联系方式：{1}，挂账金额:{2}，备注：{3}", request.DebtsName, request.DebtsMobile, request.RealPrice, request.DebtsMark);
            }
            else
            {
                // Every other pay type is logged as "jz" with a breakdown of discounts read back
                // from the order.
                operationlogModel.Type = "jz";
                var detail = CheckoutService.GetOrderDiscountDetail(operationlogModel.OrderId);
                // With no discount detail the method disposes and returns without adding any
                // operation log.
                if (detail == null)
                {
                    Dispose();
                    return;
                }
                // This difference fills the log's discount-amount slot. The "N" format adds group
                // separators and uses the culture's default decimals, so 1234.5 becomes "1,234.50"
                // under en-US.
                string final_price = (detail.total_price - detail.fuck_price).ToString("N");

                // Each discount greater than zero is appended with a trailing full-width comma,
                // and zero or negative ones are skipped.
                string detail_str = "";
                if (detail.member_discount > 0)
                    detail_str += string.Format("会员优惠：￥{0}，", detail.member_discount);
                if (detail.give_discount > 0)
                    detail_str += string.Format("赠送：￥{0}，", detail.give_discount);
                if (detail.recharge_discount > 0)
                    detail_str += string.Format("充值满减：￥{0}，", detail.recharge_discount);
                if (detail.point_discount > 0)
                    detail_str += string.Format("积分抵现：￥{0}，", detail.point_discount);
                if (detail.voucher_discount > 0)
                    detail_str += string.Format("优惠券：￥{0}，", detail.voucher_discount);
                if (detail.feature_discount > 0)
                    detail_str += string.Format("权限折扣：￥{0}，", detail.feature_discount);
                if (detail.other_discount > 0)
                    detail_str += string.Format("抹零：￥{0}，", detail.other_discount);
                if (detail.action_discount > 0)
                    detail_str += string.Format("活动：￥{0}，", detail.action_discount);
                if (detail.cash_coupon > 0)
                    detail_str += string.Format("代金券：￥{0}", detail.cash_coupon);

                // Removes the trailing full-width comma. Example: member 5 and points 2 give
                // "会员优惠：￥5，积分抵现：￥2". With no positive discount the string stays empty and the
                // parentheses in the log are empty.
                detail_str = detail_str.TrimEnd('，');
                // _checkoutDetail fills the first parentheses after the paid amount, and the
                // invoice amount comes straight from the request.
                operationlogModel.Content = string.Format("结账方式：{0}，结账金额：￥{1}（{2}），优惠金额：￥{3}（{4}），发票金额：￥{5}",
                    Util.GetCheckTypeName(request.CheckType), request.RealPrice, _checkoutDetail, final_price, detail_str, request.Invoice);
            }
            // Both branches reach here, so the member id is recorded for on-account and ordinary
            // checkouts alike.
            operationlogModel.MemberId = request.MemberId;
            OperationLogService.Add(operationlogModel);
            // Disposal is the last step on the normal path, after the log has been added.
            Dispose();
        }
        /// <summary>
        /// Treats an empty string as valid, for an amount not yet entered. Otherwise uses
        /// double.TryParse with the current culture, so null or "abc" gives false and "12.5" gives
        /// true.
        /// </summary>
        private bool Trydouble(string str)
        {
            if (str == "")
                return true;

            double d;
            return double.TryParse(str, out d);
        }

        /// <summary>
        /// 成功返回的工单生成数据模型
        /// </summary>
        public RespondSearchVoucherDTOViewModel RespondSearchVoucherDTOViewModel
        {
            get
            {
                return _respondSearchVoucherDTOViewModel;
            }
            // Stores the value and raises change notification by property name. The string must
            // match the property name or bindings will not refresh.
            set
            {
                _respondSearchVoucherDTOViewModel = value;
                RaisePropertyChangedEvent("RespondSearchVoucherDTOViewModel");
            }
        }
        public RespondSearchMemberDTOViewModel RespondSearchMemberDTOViewModel
        {
            get
            {
                return _respondSearchMemberDTOViewModel;
            }
            set
            {
                _respondSearchMemberDTOViewModel = value;
                RaisePropertyChangedEvent("RespondSearchMemberDTOViewModel");
            }
        }
        public RespondPrivilegeDTO RespondPrivilegeDTO
        {
            get
            {
                return _RespondPrivilegeDTO;
            }

            set
            {
                _RespondPrivilegeDTO = value;
                RaisePropertyChangedEvent("RespondPrivilegeDTO");
            }
        }
        /// <summary>
        /// 成功返回的工单生成数据模型
        /// </summary>
        public RespondCheckOutDTOViewModel RespondCheckOutDTOViewModel
        {
            get
            {
                return _respondCheckOutDTOViewModel;
            }
            // Its PayTypes is what CheckoutSuccessForCard publishes as PayModel.
            set
            {
                _respondCheckOutDTOViewModel = value;
                RaisePropertyChangedEvent("RespondCheckOutDTOViewModel");
            }

        }

        /// <summary>
        /// 编辑特权界面展示
        /// </summary>
        public Visibility EditPrivilegeVisible
        {
            get { return _editPrivilegeVisible; }
            set
            {
                SetProperty(ref _editPrivilegeVisible, value, "EditPrivilegeVisible");
            }
        }

        /// <summary>
        /// 挂帐界面展示
        /// </summary>

        public Visibility IousVisible
        {
            get { return _iousVisible; }
            set
            {
                SetProperty(ref _iousVisible, value, "IousVisible");
            }
        }



        /// <summary>
        /// 预结账界面展示
        /// </summary>
        public Visibility PreCheckVisible
        {
            get { return _preCheckVisible; }
            set
            {
                SetProperty(ref _preCheckVisible, value, "PreCheckVisible");
            }
        }


        /// <summary>
        /// 优惠券取消按钮界面展示
        /// </summary>
        public Visibility CancelYouHuiQuanButtonVisible
        {
            get { return _cancelYouHuiQuanButtonVisible; }
            set
            {
                SetProperty(ref _cancelYouHuiQuanButtonVisible, value, "CancelYouHuiQuanButtonVisible");
            }
        }

        /// <summary>
        /// 特权取消按钮界面展示
        /// </summary>
        public Visibility CancelPrivilegeButtonVisible
        {
            get { return _cancelPrivilegeButtonVisible; }
            set
            {
                SetProperty(ref _cancelPrivilegeButtonVisible, value, "CancelPrivilegeButtonVisible");
            }
        }

        /// <summary>
        /// 会员取消按钮界面展示
        /// </summary>
        public Visibility CancelMemberButtonVisible
        {
            get { return _cancelMemberButtonVisible; }
            set
            {
                SetProperty(ref _cancelMemberButtonVisible, value, "CancelMemberButtonVisible");
                // ShowGoRecharge mirrors this value on every assignment, so the two cannot be set
                // apart through this setter.
                ShowGoRecharge = value;
            }
        }

        /// <summary>
        /// 黑色透明层展示
        /// </summary>
        public Visibility BlackOpacityVisible
        {
            get { return _backOpacityVisible; }
            set
            {
                SetProperty(ref _backOpacityVisible, value, "BlackOpacityVisible");
            }
        }
        /// <summary>
        /// 黑色透明层展示2
        /// </summary>
        public Visibility BlackOpacityVisible2
        {
            get { return _backOpacityVisible2; }
            set
            {
                SetProperty(ref _backOpacityVisible2, value, "BlackOpacityVisible2");
                // Derived state: Visible gives ShowPayWaiting true with the waiting text "结账中",
                // and Collapsed or Hidden gives false with an empty string.
                ShowPayWaiting = (_backOpacityVisible2 == Visibility.Visible);
                PayWaitingMsg = ShowPayWaiting ? "结账中" : "";
            }
        }

        /// <summary>
        /// 是否显示结账等待中提示
        /// </summary>
        public bool ShowPayWaiting
        {
            get { return _showPayWaiting; }
            set
            {
                SetProperty(ref _showPayWaiting, value, "ShowPayWaiting");
            }
        }
        /// <summary>
        /// 结账等待中提示
        /// </summary>
        public string PayWaitingMsg
        {
            get { return _payWaitingMsg; }
            set
            {
                SetProperty(ref _payWaitingMsg, value, "PayWaitingMsg");
            }
        }
        public Visibility YVisible
        {
            get { return _yVisible; }
            set
            {
                SetProperty(ref _yVisible, value, "YVisible");
            }
        }
        public Visibility MVisible
        {
            get { return _mVisible; }
            set
            {
                SetProperty(ref _mVisible, value, "MVisible");
            }
        }
        /// <summary>
        /// 显示钱箱提示图片
        /// </summary>
        public Visibility ShowMoneyVisible
        {
            get { return _showMoneyVisible; }
            set
            {
                SetProperty(ref _showMoneyVisible, value, "ShowMoneyVisible");
            }
        }
        /// <summary>
        /// 显示手机号或者微信号
        /// </summary>
        public Visibility PsdVisible
        {
            get { return _psdVisible; }
            set
            {
                SetProperty(ref _psdVisible, value, "PsdVisible");
            }
        }
        public Visibility ShowRecharge
        {
            get { return showRecharge; }
            set
            {
                SetProperty(ref showRecharge, value, "ShowRecharge");
            }
        }

        public Visibility ShowGoRecharge
        {
            get { return showGoRecharge; }
            set
            {
                SetProperty(ref showGoRecharge, value, "ShowGoRecharge");
            }
        }

        public string SearchText
        {
            get { return _searchText; }
            set
            {
                SetProperty(ref _searchText, value, "SearchText");
            }
        }

        /// <summary>
        /// Command slots are plain auto-properties with no change notification. A binding that
        /// reads one before it is assigned will not pick up a later assignment.
        /// </summary>
        public ICommand EnsureIousCommand { get; set; }
        public ICommand SetTaxCommand { get; set; }

        public ICommand CashWipeCommand { get; set; }
        public ICommand PreCheckOutCommand { get; set; }
        public ICommand ShowOnAccountCommand { get; set; }
        public ICommand CloseSmallWinCommand { get; set; }
        public ICommand CancelMemberCommand { get; set; }
        public ICommand EnsurePrivilageCommand { get; set; }
        public ICommand CancelYouHuiQuanCommand { get; set; }
        public ICommand CancelPrivilegeCommand { get; set; }
        public ICommand EnsureAddPrilivgeCommand { get; set; }
        /// <summary>
        /// 确认混合结账
        /// </summary>
        public ICommand EnsureUniteCheckOutCommand { get; set; }
        /// <summary>
        /// 列表项目绑定 用以传入付款方式
        /// </summary>
        public ICommand SelectedChangedCommand { get; set; }
        /// <summary>
        /// 混合收款展示
        /// </summary>
        public ICommand ShowUniteCommand { get; set; }

        /// <summary>
        /// 会员储值账户搜索命令
        /// </summary>
        public ICommand SearchMemberAccountCommand { get; set; }
        /// <summary>
        /// 会员储值命令
        /// </summary>
        public ICommand RechargeMemberCommand { get; set; }
        /// <summary>
        /// 结账界面充值命令
        /// </summary>
        public ICommand RechargeFromCheckoutCommand { get; set; }
        public ICommand WxPayCommand { get; set; }
        /// <summary>
        /// 申请微信支付命令
        /// </summary>
        public ICommand ApplyForWxPayCommand { get; set; }
        public ICommand CloseWePayWinCommand { get; set; }
        public ICommand ClosePrivilegeWinCommand { get; set; }


        /// <summary>
        /// Returns as soon as the "GoToTipSite" message with payType in Param is published; any
        /// response to it comes from the event's subscribers.
        /// </summary>
        public void ApplyPay(string payType)
        {
            var eve = _eventAggregator.GetEvent<WpfClientMessageEvent>();
            WpfClientMessageEventArg info = new WpfClientMessageEventArg("GoToTipSite");
            info.MessageData.Param = payType;
            eve.Publish(info);
        }
    }
}
