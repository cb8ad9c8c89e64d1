/*
 * Finishes a checkout after the server accepts it: a payment-type string picks the success view,
 * the view model's payment state is reset, and the result is broadcast through the Prism event
 * aggregator. Published messages also trigger the kitchen receipt, an optional red packet message
 * and the return to the checkout success page. The cash drawer is opened for cash payments, and an
 * operation log entry is written. The view model disposes itself on both exits, so it must not be
 * used after this runs.
 */
using System;

using System.Windows;

using Newtonsoft.Json.Linq;
using System.ComponentModel.Composition;
using LorveZo.DataTransportObject;
using LorveZo.Service.Core.Helpers;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using System.Windows.Media.Animation;
using LorveZo.DataTransportObject.Hall;
using LorveZo.Tool.CommonModel;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.MefTool;
using Microsoft.Practices.Prism.Events;
using LorveZo.Tool.MefTool.EventDefine;
using System.Windows.Threading;
using LorveZo.DataTransportObject.Member;
using LorveZo.Tool.Config;
using LorveZo.Tool.Common;

namespace WpfClient.Modules.HallModule.ViewModel
{
    public sealed partial class CheckOutViewModel : LorveZo.Tool.DataTool.ScViewModelBase, IDisposable
    {
        #region Private Function
        /// <summary>
        /// 结账成功处理
        /// </summary>
        /// <param name="request"></param>
        /// <param name="respond"></param>
        private void CheckoutSuccess(RequestCheckOutSubmitDTO request, JObject respond)
        {
            // Cleared first so later calls do not treat the next checkout as a snack card one.
            isSnackCardCheckout = false;
            string checkType = request.CheckType;
            string uniteCash = request.UniteCash;
            // Default view for payment types outside the two lists below, such as "cash".
            string nextView = "CheckOutSuccessedView";
            if (checkType == "ious" || checkType == "card" || checkType == "bank" || checkType == "wxpay" ||
                checkType == "alipay")
            {
                nextView = "CheckOutSuccessedBillView";
            }
            else if (checkType == "unite" || checkType == "custom")
            {
                // For "unite" or "custom", the published ChargePrice and the value passed to
                // CustomerShow below are both "0".
                ChargePrice = "0";
                nextView = "CheckOutSuccessedUnitView";
            }
            // Resets the member, coupon, privilege and points display so the next order starts
            // clean.
            BlackOpacityVisible = EditPrivilegeVisible = CancelMemberButtonVisible = Visibility.Collapsed;
            MemberInfo = YouHuiQuanInfo = PriviageInfo = "未使用";
            IsUsePointToCash = false;
            ShowPointToCash = Visibility.Collapsed;
            // The event name depends on industry type: snack goes to the snack view and every
            // other type to the hall view.
            var modeView = _industryType == IndustryType.Snack ? "ShowSnackCheckOutSuccessedView" : "ShowHallCheckOutSuccessedView";
            var tempEvent = _eventAggregator.GetEvent<LorveZo.Tool.MefTool.WpfClientMessageEvent>();
            var argument = new LorveZo.Tool.MefTool.EventDefine.WpfClientMessageEventArg(modeView);

            // The server's "data" node is passed on as a JSON string. If the response has no
            // "data", the indexer returns null and this call throws.
            argument.MessageData.Model = (respond["data"]).ToString();
            argument.MessageData.IsTakeAway = _industryType == IndustryType.Takeout;
            argument.MessageData.CurentView = nextView;
            argument.MessageData.PayType = checkType;
            argument.MessageData.Money = uniteCash;
            argument.MessageData.OtherMoney = UniteCustom;
            argument.MessageData.PosMoney = UniteBank;
            argument.MessageData.MemberMonty = UniteCard;
            argument.MessageData.PayModel = RespondCheckOutDTOViewModel.PayTypes;
            argument.MessageData.OrderId = _orderid;
            argument.MessageData.RealPrice = RealPrice;
            argument.MessageData.ChargePrice = ChargePrice;
            argument.MessageData.PackingCharges = CheckoutInitModel.PackingCharges;

            tempEvent.Publish(argument);
            CustomerShow(ChargePrice, 4);

            // The drawer opens for "cash", or for "unite" when its cash part is non-empty and not
            // "0" or its custom part is not "0". For example, unite with cash "0" and custom "0"
            // keeps it shut.
            if (checkType == "cash" ||
                (checkType == "unite" && ((!string.IsNullOrEmpty(uniteCash) && uniteCash != "0") || UniteCustom != "0")))
            {
                MiviDor.Printer.MoneyBox.OpenMoneyBoxByUsb(ConfigManager.Instance.Config.PrinterName);
            }
            //清除代金券使用标记
            if (Vouchers != null)
            {
                // Queued at background priority on the UI dispatcher, so the list is cleared after
                // this method returns, not immediately.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => { Vouchers.Clear(); }));
            }
            //结账成功后需要打厨房小票
            _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
            //如果配置了开启红包功能
            if (Convert.ToBoolean(ConfigManager.Instance.Config.IsSendRedbag) && !(bool)respond["data"]["is_anti"])
            {
                // Runs only when the IsSendRedbag config converts to true and the response's
                // data.is_anti is false.
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("SendRedBagMessage"));
            }
            //返回到开台结账成功页面
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("SnackCardCheckoutSucess"){MessageData = new ScanPayModel { Action = "SnackCheckoutSucess" }});
            // The log records who checked out which order and when, with "pc" as the source.
            OperationlogModel log = new OperationlogModel();
            log.OperatorId = SystemValue.LoginStaffId;
            // int.Parse throws if the request's OrderId is not numeric.
            log.OrderId = int.Parse(request.OrderId);
            log.Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
            log.ComeFrom = "pc";
            log.AuthorizerId = 0;
            if (request.CheckType == "ious")
            {
                // Credit ("ious") checkouts log the debtor's name, contact, amount and remark
                // instead of a discount breakdown.
                log.Type = "gz";
                log.Content = string.Format("挂账人：{0}，联系方式：{1}，挂账金额:{2}，备注：{3}", request.DebtsName, request.DebtsMobile, request.RealPrice, request.DebtsMark);
            }
            else
            {
                log.Type = "jz";
                // When no discount detail is found, the method disposes and returns without
                // writing a log.
                var detail = CheckoutService.GetOrderDiscountDetail(log.OrderId);
                if (detail == null)
                {
                    this.Dispose();
                    return;
                }
                // Filled into the log's discount-amount slot, formatted with "N" group separators.
                var realPrice = (detail.total_price - detail.fuck_price).ToString("N");
                string discountContent = "";
                if (detail.member_discount > 0)
                    discountContent += $"会员优惠：￥{detail.member_discount}，";
                if (detail.give_discount > 0)
                    discountContent += $"赠送：￥{detail.give_discount}，";
                if (detail.recharge_discount > 0)
                    discountContent += $"充值满减：￥{detail.recharge_discount}，";
                if (detail.point_discount > 0)
                    discountContent += $"积分抵现：￥{detail.point_discount}，";
                if (detail.voucher_discount > 0)
                    discountContent += $"优惠券：￥{detail.voucher_discount}，";
                if (detail.feature_discount > 0)
                    discountContent += $"权限折扣：￥{detail.feature_discount}，";
                if (detail.other_discount > 0)
                    discountContent += $"抹零：￥{detail.other_discount}，";
                if (detail.action_discount > 0)
                    discountContent += $"活动：￥{detail.action_discount}，";
                if (detail.cash_coupon > 0)
                    discountContent += $"代金券：￥{detail.cash_coupon}";
                // Removes the trailing full-width comma. With only member_discount 5, "会员优惠：￥5，"
                // becomes "会员优惠：￥5".
                discountContent = discountContent.TrimEnd('，');
                log.Content = string.Format("结账方式：{0}，结账金额：￥{1}（{2}），优惠金额：￥{3}（{4}），发票金额：￥{5}", Util.GetCheckTypeName(request.CheckType), request.RealPrice, _checkoutDetail, realPrice, discountContent, request.Invoice);
            }
            OperationLogService.Add(log);
            // Disposed after the log is added, matching the early exit above.
            this.Dispose();
        } 
        #endregion
    }
}
