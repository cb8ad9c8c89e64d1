/*
 * Completes a snack or takeaway checkout locally and then handles the outcome. It first checks any
 * voucher coupon with a remote call, then maps the checkout type to a display label and a print
 * pay type, and writes the order through CommonServices. After that it reports a serialized submit
 * result to CheckoutSuccessForCard, builds discount and collection text, and sends a checkout
 * print and then a kitchen print of the same Order object. HandleCheckoutResult reads a JSON
 * checkout response and either finishes through CheckoutSuccess or shows the error and starts
 * CorrectCheckout. MemberPayStatusQuery and MemberPayRefund call the member pay endpoints
 * synchronously using the device GUID and a pay code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using LorveZo.Tool.DataTool;
using DtoMapDtoModel;
using LorveZo.WpfClient.Transport.ClientService;
using ClientService = LorveZo.WpfClient.Transport.ClientService;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.Config;
using LorveZo.DataTransportObject.Hall;
using System.Windows;
using Newtonsoft.Json;
using Microsoft.Practices.ServiceLocation;
using MiviDor.PrintHelper;
using System.Reflection;
using LorveZo.Tool.TraceManager;
using LorveZo.DataTransportObject.Print;
using Newtonsoft.Json.Linq;
using LorveZo.SqlServiceHelper;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.DataTransportObject.Member;
using System.Reactive.Linq;
using System.Windows.Controls;
using LorveZo.Tool.JsonConvertTool;


using Order = LorveZo.DataTransportObject.Print.Order;
namespace WpfClient.Modules.HallModule.ViewModel
{
    public sealed partial class CheckOutViewModel : ScViewModelBase, IDisposable
    {
        #region 结账
        /// <summary>
        /// 本地测试用
        /// </summary>
        /// <returns></returns>
        private void CheckoutLocal(string checkType, CalculateReturn checkoutReturn, MemberBriefInfo memOrPointPayReturn, string paymentVcode, RequestCheckOutSubmitDTO requestCheckOutSubmitDTO, List<CheckoutTypeAmount> checkoutTypes)
        {
            #region 结账核销优惠券
            // The coupon check runs only when the checkout carries a VoucherCoupon. It sends the
            // order's Coupon number with Times set to 1 and DebugTest set to 0, serialized to JSON
            // with the shared token and the device GUID.
            if (checkoutReturn.VoucherCoupon != null)
            {
                var check = new LorveZo.SqlServiceHelper.Model.VoucherCheckModel()
                          {
                              Token = LorveZo.Tool.Config.SystemValue.Token,
                              DeviceSid = LorveZo.Tool.Config.ConfigManager.Instance.Config.GUID,
                              VoucherNumber = checkoutReturn.COrder.Coupon,
                              Times = 1,
                              DebugTest = 0
                          };

                bool result = false;
                string errorCode = "";
                string hasChargeVouchers = "";
                string checkInfo = LorveZo.Tool.JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToString(check);
                // Only whether the returned object is null decides the outcome here; the result,
                // errorCode and hasChargeVouchers out values are received but not examined.
                object voucherCheckRes = LorveZo.SqlServiceHelper.Services.VoucherService.RemoteCheckVoucher(checkInfo, out result, out errorCode, out hasChargeVouchers);

                // A null reply aborts before any order is written: the card-checkout flag is
                // reset, the region view is closed and the tips are cleared.
                if (voucherCheckRes == null)
                {
                    ClientService.HttpBaseHelper.Instance.ShowMessage("结账失败: 优惠券核销失败", "提示");
                    isSnackCardCheckout = false;
                    CloseRegionView();
                    ClearTipMessage(true);
                    return;
                }
            }
            #endregion
            string payType = "";
            PayTypeEnum actualPayType;
            // payType is the text label written into the submit result, and actualPayType is the
            // enum sent to the printer. Only card, wxpay and alipay get their own enum value;
            // custom, unite and any unknown type all print as Cash.
            switch (checkType)
            {
                case "cash":
                    payType = "现金";
                    actualPayType = PayTypeEnum.Cash;
                    break;
                case "card":
                    payType = "会员卡";
                    actualPayType = PayTypeEnum.Card;
                    break;
                case "wxpay":
                    payType = "微信";
                    actualPayType = PayTypeEnum.WXPay;
                    break;
                case "alipay":
                    payType = "支付宝";
                    actualPayType = PayTypeEnum.AliPay;
                    break;
                case "custom":
                    // A custom checkout takes its label from the first checkout type's CheckName,
                    // so First throws if checkoutTypes is empty.
                    payType = checkoutTypes.First().CheckName;
                    actualPayType = PayTypeEnum.Cash;
                    break;
                case "unite":
                    payType = "联合结账";
                    actualPayType = PayTypeEnum.Cash;
                    break;
                default:
                    payType = "其它";//当前设置的checkOutType为other，这个值对应库中显示为"优惠、赠送、(未知)~"
                    actualPayType = PayTypeEnum.Cash;
                    break;
            }

            CheckoutDatas checkoutDatas = checkoutReturn.CheckoutDatas;
            SnacksDto snacksDto = null;
            TakeAwayOrderDTO takeAwayOrderDto = null;

            // When a deposit exists, YingShouAfterRound is overwritten with _priceWithEarnest.
            // This changes the shared CheckoutDatas object before the order is written, so the
            // service call, the preview prices and RealPrice all see the adjusted amount.
            if (checkoutDatas.Earnest > 0)
            {
                checkoutDatas.YingShouAfterRound = _priceWithEarnest;
            }

            // The industry type decides which writer runs. The snack path fills snacksDto through
            // ref, and that value later becomes the print Order's Snack. The takeaway path fills
            // takeAwayOrderDto, which is not used again; takeaway print data comes from
            // checkoutReturn.TakeawayInfo.
            KcCOrderInfoDTO kcCOrderInfoDto = _industryType == IndustryType.Snack
                                              ? CommonServices.SnackCheckout(checkType, checkoutDatas, ref snacksDto, checkoutTypes)
                                              : CommonServices.TakeawayCheckout(checkType, checkoutDatas, ref takeAwayOrderDto, checkoutTypes);
            // A null result means the order was not written. This path cancels the member
            // selection through CancelMemberCommand instead of closing the region view as the
            // coupon failure does.
            if (kcCOrderInfoDto == null)
            {
                ClientService.HttpBaseHelper.Instance.ShowMessage("结账失败", "提示");
                isSnackCardCheckout = false;
                this.CancelMemberCommand.Execute(null);
                return;
            }

            // Sync runs only after a successful write and uses the id returned by the writer, not
            // the view model's OrderId.
            CommonServices.PhpOrderSync(kcCOrderInfoDto.OrderId);

            // The submit result reports prices from CheckoutDatas. RoundPrice has its sign
            // flipped, so a RoundDiscount of 0.3 becomes "-0.3". TotalPrice adds gifted value
            // back, so NonGiveTotalPrice 50 plus GiveDiscount 8 gives "58". Change and voucher
            // amounts are fixed at "0".
            var checkoutSubmit = new RespondCheckOutSubmitDTO
                                 {
                                     OrderId = OrderId,
                                     Sn = checkoutDatas.OrderSn,
                                     PaymentType = payType,
                                     IsAnti = false,
                                     BagTxt = "",
                                     PayVcode = paymentVcode,
                                     PreviewData = new PreviewDataDTO
                                                   {
                                                       FuckPrice = checkoutDatas.YingShouAfterRound.ToString(),
                                                       FinalPrice = checkoutDatas.YingShouAfterRound.ToString(),
                                                       ChangePrice = "0",
                                                       DiscountTotal = checkoutDatas.DiscountTotal.ToString(),
                                                       RoundPrice = (-1 * checkoutDatas.RoundDiscount).ToString(),
                                                       MemberDiscount = (checkoutDatas.CustomGoodsDiscount + checkoutDatas.RebateGoodsDiscount).ToString(),
                                                       VoucherDiscount = "0",
                                                       GiveDiscount = checkoutDatas.GiveDiscount,
                                                       PrivilegePrice = checkoutDatas.PrivilegeDiscount.ToString(),
                                                       TotalPrice = (checkoutDatas.NonGiveTotalPrice + checkoutDatas.GiveDiscount).ToString(),
                                                       WipePrice = checkoutDatas.WipeDiscount,
                                                       CashCouponDiscount = checkoutDatas.CouponDiscount,
                                                       CashCoupon = checkoutDatas.CouponDiscount,
                                                       RechargeDiscount = checkoutDatas.ActivityRechargeDiscount,
                                                       pointDiscount = checkoutDatas.PointDiscount,
                                                       usePointNum = checkoutDatas.PointCostCount,


                                                       miniPrice = decimal.Zero,
                                                       invoicePrice = decimal.Zero,
                                                       cardNo = 0,
                                                       CashCouponPrice = decimal.Zero,
                                                       CashCouponSellPrice = decimal.Zero,
                                                       ActionDiscount = decimal.Zero,
                                                       servicePrice = decimal.Zero,
                                                       ActivityRechargePrice = decimal.Zero,
                                                       voucherText = "",
                                                       RefundEarnest = decimal.Zero,
                                                       RealPrice = checkoutDatas.YingShouAfterRound.ToString(),
                                                       Earnest = checkoutDatas.Earnest.ToString(),
                                                       TakeawayPrice = "0",
                                                       DeliverPrice = "0"
                                                   },
                                     Refund = new Refund
                                              {
                                                  IsRefund = false,
                                                  Msg = "",
                                                  RefundType = "",
                                                  Money = "0"
                                              }
                                 };

            // MemberId falls back to 0 when the checkout has no member.
            requestCheckOutSubmitDTO.MemberId = checkoutReturn.MemInfo != null ? checkoutReturn.MemInfo.Id : 0;

            // The submit DTO is passed as a JSON string rather than as an object.
            CheckoutSuccessForCard(requestCheckOutSubmitDTO, JsonConvert.SerializeObject(checkoutSubmit));

            ClearTipMessage(true);
            CloseRegionView();

            // DiscountDetail is assembled from labelled segments, each ending in a space. The
            // format "#0.######" prints up to six decimals with trailing zeros dropped, so 2.50
            // prints as "2.5" and 3 as "3".
            kcCOrderInfoDto.DiscountPrice = checkoutDatas.DiscountTotal;
            // The rounding segment is added whenever RoundPrice is nonzero, and its sign is
            // flipped: a RoundPrice of -0.2 prints as 0.2. This uses the writer's RoundPrice,
            // while the preview above uses checkoutDatas.RoundDiscount.
            kcCOrderInfoDto.DiscountDetail = kcCOrderInfoDto.RoundPrice != -0 ? string.Format("取舍金额:{0} ", (-1 * kcCOrderInfoDto.RoundPrice).ToString("#0.######")) : "";
            kcCOrderInfoDto.DiscountDetail += kcCOrderInfoDto.GiveDiscount > 0 ? string.Format("赠送金额:{0} ", kcCOrderInfoDto.GiveDiscount.ToString("#0.######")) : "";
            kcCOrderInfoDto.DiscountDetail += checkoutDatas.ActivityRechargeDiscount > 0 ? string.Format("充值满减优惠:{0} ", checkoutDatas.ActivityRechargeDiscount.ToString("#0.######")) : "";
            kcCOrderInfoDto.DiscountDetail += checkoutDatas.MemberTotalDiscount > 0 ? string.Format("会员优惠:{0} ", checkoutDatas.MemberTotalDiscount.ToString("#0.######")) : "";
            kcCOrderInfoDto.DiscountDetail += checkoutDatas.WipeDiscount > 0 ? string.Format("抹零优惠:{0} ", checkoutDatas.WipeDiscount.ToString("#0.######")) : "";
            // The privilege segment also shows PrivilegePercent as the discount rate next to the
            // amount.
            kcCOrderInfoDto.DiscountDetail += checkoutDatas.PrivilegeDiscount > 0 ? string.Format("权限折扣({0}折)优惠:{1} ", checkoutDatas.PrivilegePercent, checkoutDatas.PrivilegeDiscount.ToString("#0.######")) : "";
            kcCOrderInfoDto.DiscountDetail += checkoutDatas.CouponDiscount > 0 ? string.Format("代金券优惠:{0} ", checkoutDatas.CouponDiscount.ToString("#0.######")) : "";
            kcCOrderInfoDto.DiscountDetail += checkoutDatas.VoucherDiscount > 0 ? string.Format("优惠券优惠:{0} ", checkoutDatas.VoucherDiscount.ToString("#0.######")) : "";
            // 添加积分的优惠
            kcCOrderInfoDto.DiscountDetail += checkoutDatas.PointDiscount > 0 ? string.Format("积分抵现优惠:{0} ", checkoutDatas.PointDiscount.ToString("#0.######")) : "";

            // Non-empty detail is wrapped in brackets with its trailing space kept inside, for
            // example "[赠送金额:5 会员优惠:2 ]". Empty detail stays "".
            kcCOrderInfoDto.DiscountDetail = kcCOrderInfoDto.DiscountDetail.Length > 0 ? string.Format("[{0}]", kcCOrderInfoDto.DiscountDetail) : "";

            // _orderid keeps the id of the order just written.
            _orderid = kcCOrderInfoDto.OrderId;

            List<OrderGoods> orderGoods = new List<OrderGoods>();
            // The empty list created above is replaced by the goods list built for printing.
            orderGoods = CommonServices.GetPrintOrderGoods(checkoutReturn.OrderGoodsList, OrderId);

            string collectionDetail = string.Empty;
            // A single pure cash payment prints the receivable amount plus any deposit, deposit
            // refund and change. Each extra segment starts with a comma, for example "[现金收款:100
            // ,找零:12.5]".
            if (checkoutTypes.Count == 1 && checkoutTypes[0].CheckType == "cash")
            {
                collectionDetail += string.Format("现金收款:{0} ", checkoutDatas.ReceivablePrice.ToString("#0.######"));

                if (checkoutDatas.Earnest > decimal.Zero)
                {
                    collectionDetail += string.Format(",订金收款（{0}）:{1} ", checkoutDatas.EarnestFrom, checkoutDatas.Earnest.ToString("#0.######"));
                }
                if (checkoutDatas.RefundEarnest > decimal.Zero)
                {
                    collectionDetail += string.Format(",退订金到{0}:{1} ", checkoutDatas.RefundEarnestTo, checkoutDatas.RefundEarnest.ToString("#0.######"));
                }
                if (checkoutDatas.ChangePrice > 0)
                {
                    collectionDetail += string.Format(",找零:{0} ", checkoutDatas.ChangePrice.ToString("#0.######"));
                }
            }
            else
            {
                // Any other mix lists each checkout type's name and amount. The amount uses its
                // default ToString rather than the "#0.######" format, and no change segment is
                // added.
                checkoutTypes.ForEach(it => collectionDetail += string.Format("{0}:{1} ", it.CheckName, it.CheckoutAmount));
                if (checkoutDatas.Earnest > decimal.Zero)
                {
                    collectionDetail += string.Format(",订金收款（{0}）:{1} ", checkoutDatas.EarnestFrom, checkoutDatas.Earnest.ToString("#0.######"));
                }
                if (checkoutDatas.RefundEarnest > decimal.Zero)
                {
                    collectionDetail += string.Format(",退订金到{0}:{1} ", checkoutDatas.RefundEarnestTo, checkoutDatas.RefundEarnest.ToString("#0.######"));
                }
            }
            // Trailing spaces are trimmed before the text is bracketed. The result is always
            // bracketed, even when the text is empty.
            collectionDetail = string.Format("[{0}]", collectionDetail.TrimEnd(' '));

            // Member info for the receipt comes from the payment reply first and from the
            // checkout's MemInfo second; it stays null when neither exists.
            CustomerInfo memberInfo = null;
            if (memOrPointPayReturn != null)
            {
                // Balance and points come from the payment reply, but the card number and name
                // come from RespondCheckOutDTOViewModel.Member.
                memberInfo = new CustomerInfo()
                {
                    Balance = memOrPointPayReturn.AccountAmount,
                    CustomerCard = RespondCheckOutDTOViewModel.Member.Sid,
                    Point = memOrPointPayReturn.TotalPoint,
                    CustomerName = RespondCheckOutDTOViewModel.Member.Name
                };
            }
            else if (checkoutReturn.MemInfo != null)
            {
                memberInfo = new CustomerInfo()
                {
                    Balance = checkoutReturn.MemInfo.Account_amount,
                    CustomerCard = checkoutReturn.MemInfo.Sid,
                    Point = checkoutReturn.MemInfo.Total_point,
                    CustomerName = checkoutReturn.MemInfo.Name
                };
            }

            // FinalPrice is parsed from the writer's string with Decimal.Parse, which throws on
            // non-numeric text. TotalPrice uses the same gift-inclusive sum as the preview.
            Order order = new Order()
            {
                Action = PrintActionEnum.Check,
                CreateTime = checkoutReturn.COrder.Created.ToString("yyyy-MM-dd HH:mm:ss"),
                CheckTime = kcCOrderInfoDto.CheckTime,
                DeviceId = LorveZo.Tool.Config.ConfigManager.Instance.Config.GUID,
                FinalPrice = Decimal.Parse(kcCOrderInfoDto.FinalPrice),
                From = FromEnum.pc,
                Goods = orderGoods,
                OrderId = OrderId,
                OrderType = _industryType == IndustryType.Snack ? OrderTypeEnum.Snack : OrderTypeEnum.Takeaway,
                PayType = actualPayType,
                SN = kcCOrderInfoDto.SN,
                Snack = snacksDto,
                StaffId = EmployeeService.GetStaffId(),
                StaffName = LorveZo.Tool.Config.SystemValue.RealName,
                TotalPrice = checkoutDatas.NonGiveTotalPrice + checkoutDatas.GiveDiscount,
                DiscountPrice = kcCOrderInfoDto.DiscountPrice,
                DiscountDetail = kcCOrderInfoDto.DiscountDetail,
                PrivilegeName = checkoutReturn.PrivilegeInfo != null ? checkoutReturn.PrivilegeInfo.Desc : "",
                CollectionDetail = collectionDetail,
                MemberInfo = memberInfo,
                TakeawayInfo = checkoutReturn.TakeawayInfo
            };
            // The checkout print uses a new PrintManager instance, while the kitchen print below
            // goes through PrintManager.Instance.
            new MiviDor.PrintHelper.PrintManager().CheckoutPrint(order);

            ///送厨房单
            order.Action = PrintActionEnum.Order;
            // The same Order object is reused for the kitchen ticket by switching Action to Order
            // and setting IsPrintKitchen.
            order.IsPrintKitchen = true;

            // The global front-and-kitchen flag is set before the kitchen print, and the view
            // model's own flag is cleared after it.
            LorveZo.Tool.Config.SystemValue.NeedPrintFrontAndKitchen = true;
            MiviDor.PrintHelper.PrintManager.Instance.OrderKitchenPrint(order);
            _needPrintFrontKitchen = false;

            // 发送一个业务操作事件（解决csd、cs统计，打包）
            LorveZo.SqlServiceHelper.Services.CommonServices.PhpOperateLogSync(kcCOrderInfoDto.OrderId);

            // 重设FinalPrice
            FinalPrice = 0f;
        }

        /// <summary>
        /// Reads "result" as a bool, so a reply without that key throws before any branch runs. On
        /// success, CheckoutSuccess runs, the tips are cleared and the region view is closed. On
        /// failure, one of two paths shown below runs.
        /// </summary>
        private void HandleCheckoutResult(JObject jobject, RequestCheckOutSubmitDTO requestCheckOutSubmitDTO)
        {
            //如果抛出异常请看LorveZo.WpfClient.Transport.ClientService.CheckOutService.UseMemberPay
            if (jobject["result"].Value<bool>() == false)//结账是否失败
            {
                // The debug log call is wrapped in a try block so that a logging error cannot stop
                // the failure handling.
                try
                {
                    SysLogsManager.Instance.AddLogs(string.Format("$$$$%%%%本地测试结账失败：{0}", jobject.ToString()));
                }
                catch (Exception)
                {

                }

                //需要捕获 余额不足异常&会员不可用
                string msg = jobject["msg"].ToString();
                // A checkout that used neither a member nor a voucher, or one failing for
                // insufficient balance or an unavailable member, only shows the message and resets
                // the screen. The member selection is cancelled only if this was a snack card
                // checkout. No correction is started on this path.
                if ((requestCheckOutSubmitDTO.IsUseMember == "F" && requestCheckOutSubmitDTO.IsUseVoucher == "F")
                    || msg.Contains("余额不足") || msg.Contains("会员不可用"))
                {
                    ClientService.HttpBaseHelper.Instance.ShowMessage("结账失败：" + msg, "提示");

                    // 清除本次点餐信息，显示新的点餐窗口
                    ClearTipMessage(true);
                    if (isSnackCardCheckout)
                    {
                        isSnackCardCheckout = false;
                        this.CancelMemberCommand.Execute(null);
                    }
                    return;
                }
                else
                {
                    SysLogsManager.Instance.AddLogs(string.Format("结账失败：{0}", jobject.ToString()));

                    string subMsg = msg;
                    // The message may itself be JSON holding a msg field. A substring test decides
                    // whether to parse it, and the cast throws if the parsed value is not a JSON
                    // object.
                    if (subMsg.Contains(@"msg"":"))
                    {
                        JObject jobject1 = (JObject)JsonConvert.DeserializeObject(subMsg);
                        subMsg = jobject1["msg"].ToString();
                    }

                    ClientService.HttpBaseHelper.Instance.ShowMessage(string.Format("结账失败:{0}", subMsg), "提示");

                    // Every other failure clears the card-checkout flag, starts CorrectCheckout
                    // with the raw message and clears the tips, but leaves the region view open.
                    isSnackCardCheckout = false;

                    CorrectCheckout(msg);
                    ClearTipMessage(true);
                }
            }
            else
            {
                CheckoutSuccess(requestCheckOutSubmitDTO, jobject);

                ClearTipMessage(true);
                CloseRegionView();
            }
        }

        /// <summary>
        /// 结账失败，准备冲正数据
        /// </summary>
        /// <param name="checkoutError"></param>
        private void CorrectCheckout(string checkoutError)
        {
            // The overlay and its message are set on the calling thread before the background work
            // is scheduled.
            this.BlackOpacityVisible = Visibility.Visible;
            this.Message = "结账失败，正在回滚数据，请稍等...";
            // Observable.Start runs MemberPayAffairs on the default scheduler. Both the action and
            // the OnNext handler hide the overlay and clear the message, so the reset happens
            // twice on a normal run.
            Observable.Start(() =>
            {
                this.MemberPayAffairs();
                this.BlackOpacityVisible = Visibility.Collapsed;
                this.Message = string.Empty;
            }).Subscribe((task) =>
            {
                this.BlackOpacityVisible = Visibility.Collapsed;
                this.Message = string.Empty;
            });
        }

        /// <summary>
        /// 会员支付事务处理
        /// </summary>
        private void MemberPayAffairs()
        {
        }

        /// <summary>
        /// Returns true only when the remote status is PAY_SUCCESS or REFUND_ERROR. A null reply,
        /// missing data or an unknown status returns false and leaves errorInfo empty.
        /// </summary>
        private bool MemberPayStatusQuery(string payCode,out string errorInfo)
        {
            errorInfo = "";
            string parameters = string.Format("device_sid={0}&pay_code={1}", ConfigManager.Instance.Config.GUID, payCode);
            JObject jobject = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenMemberPayQuery, parameters, 0);
            if (jobject == null)
            {
                return false;
            }
            else
            {
                try
                {
                    MemberPayData payData = JsonConvert.DeserializeObject<MemberPayData>(jobject.ToString());
                    if (payData != null && payData.Data != null)
                    {
                        // PAY, PAY_ERROR, REFUND and REFUND_SUCCESS each mark the local
                        // client_member_pay record for this code as "success" and still return
                        // false.
                        switch (payData.Data.Status)
                        {
                            case "PAY_SUCCESS":
                                return true;
                            case "REFUND_ERROR":
                                return true;
                            case "PAY":
                            case "PAY_ERROR":
                            case "REFUND":
                            case "REFUND_SUCCESS":
                                //更新表
                                ClientService.PayRecordsService.UpdatePayRecordByVcode("client_member_pay", payCode, "success");
                                return false;
                            default:
                                return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception e)
                {
                    // A deserialization failure whose reply contains the not-found text returns
                    // false with an empty errorInfo. Any other failure returns false and passes
                    // the exception message out through errorInfo.
                    if (jobject.ToString().Contains("支付单号不存在"))
                    {
                        return false;
                    }
                    errorInfo = e.Message;
                    return false;
                }
            }
        }

        /// <summary>
        /// Asks the refund endpoint to refund the given pay code and returns true only when the
        /// reply's "result" reads as true. A null reply returns false.
        /// </summary>
        private bool MemberPayRefund(string payCode)
        {
            string parameters = string.Format("device_sid={0}&pay_code={1}", ConfigManager.Instance.Config.GUID, payCode);
            JObject jobject = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenMemberPayRefund, parameters, 0);
            if (jobject == null)
            {
                return false;
            }
            try
            {
                bool result = false;
                // TryParse accepts the "True" text produced by a boolean token. A missing "result"
                // key throws inside the try block, which the catch turns into false.
                bool.TryParse(jobject["result"].ToString(), out result);
                return result;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
    }
}
