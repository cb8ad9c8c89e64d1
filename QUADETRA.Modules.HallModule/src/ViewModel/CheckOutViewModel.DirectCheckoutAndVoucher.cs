/*
 * Handles two checkout-screen actions on an order: settling a takeaway order straight from a
 * message, and applying a voucher code. HandleCheckOutDirectly resolves the order from the
 * message's key and recalculates its discounts. It then checks that the takeaway deposit covers
 * the amount due, records the checkout, prints a receipt and syncs the order. YouHuiQuan strips
 * spaces from the code and then branches on the industry type: it either looks the voucher up and
 * saves it locally before computing a discount over non-gift goods, or posts a search to the
 * voucher URL and copies the returned name, rule and final price into the view. Both methods read
 * view-model state shared across the class, such as the current order id, seat id and industry
 * type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Linq;
using WpfClient.Modules.HallModule.View;
using DtoMapDtoModel;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Hall.Order;
using LorveZo.Service.Business;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Business;
using LorveZo.WpfClient.Transport.ClientService;
using OrderService = LorveZo.SqlServiceHelper.Services.OrderService;

namespace WpfClient.Modules.HallModule.ViewModel
{
    public sealed partial class CheckOutViewModel : ScViewModelBase, IDisposable
    {
        /// <summary>
        /// Settles a takeaway order without the checkout dialog. The method acts only when the
        /// message yields a positive order id and IsTakeAwayOrderCheckedOut returns true for it; in
        /// every other case it returns without logging.
        /// </summary>
        private void HandleCheckOutDirectly(LorveZo.Tool.MefTool.EventDefine.WpfClientMessageEventArg arg)
        {
            DateTime createtime = default(DateTime);

            // MessageData must be a numeric string. If it is not a string, the cast yields null
            // and int.Parse throws; int.Parse also throws on non-numeric text.
            var orderKey = arg.MessageData as string;
            string fromStr = "";
            // Besides the order id, the lookup returns the order's source text and its creation
            // time through out parameters. The creation time is later printed on the receipt as
            // yyyy-MM-dd HH:mm:ss.
            int orderId = OrderService.GetCOrderId(int.Parse(orderKey), out fromStr, out createtime);
            if (orderId <= 0) return;

            // The deposit is read up front so it can be compared with the amount due once
            // discounts are known.
            decimal takewayEarnest = OrderService.GetTakeawayEarnest(orderId);

            // ScanDish (自助点单) stays the source unless some enum name, lowercased, equals fromStr exactly.
            // fromStr is not lowercased, so it has to arrive in lowercase to match.
            LorveZo.DataTransportObject.Print.FromEnum from = LorveZo.DataTransportObject.Print.FromEnum.ScanDish;
            if (!string.IsNullOrEmpty(fromStr))
            {
                foreach (LorveZo.DataTransportObject.Print.FromEnum fe in
                        System.Enum.GetValues(typeof(LorveZo.DataTransportObject.Print.FromEnum)))
                {
                    if (fe.ToString().ToLower() == fromStr)
                    {
                        from = fe;
                    }
                }
            }

            if (OrderService.IsTakeAwayOrderCheckedOut(orderId))
            {
                string msg = "";
                // Discounts are recomputed for the takeout industry type; the msg text filled by
                // the call is not shown here.
                CalculateReturn result = GetCheckoutDiscounts(orderId, ref msg, true, IndustryType.Takeout);

                // Captured before the overrides below, and passed to the checkout as the
                // after-discount price.
                decimal discountAfterPrice = result.CheckoutDatas.NonGiveTotalPrice;

                // The discount total is replaced by the order's stored discount, and the round and
                // refund figures are forced to zero. The amount due below therefore depends only
                // on the non-gift total and the stored discount.
                result.CheckoutDatas.DiscountTotal = result.COrder.Discount;
                result.CheckoutDatas.RoundDiscount = 0;
                result.CheckoutDatas.RefundEarnest = 0;
                result.CheckoutDatas.MemberTotalDiscount = result.COrder.Member_discount;

                //实收金额（金额-抹零-积分抵扣金额)
                decimal realpayamount = (result.CheckoutDatas.NonGiveTotalPrice -
                                     result.CheckoutDatas.DiscountTotal);

                // Negative results clamp to zero. For example, a non-gift total of 100 with a
                // stored discount of 120 gives 0 rather than -20.
                realpayamount = realpayamount > 0 ? realpayamount : 0;
                // Without takeaway details there is no pay type for the receipt, so the checkout
                // stops here after logging.
                if (result.TakeawayInfo == null)
                {
                    LorveZo.Tool.TraceManager.SysLogsManager.Instance.AddLogs("外卖Takeaway_Order表数据获取失败，建议检查字段（如on_time字段可能为全0");
                    return;
                }

                // An order whose deposit is not positive or does not cover the amount to pay is
                // logged and left unchecked-out.
                if (takewayEarnest <= 0 || takewayEarnest < realpayamount)
                {
                    // Example: with an amount due of 85, a deposit of 80 lands here and the order
                    // stays open, while a deposit of 90 goes on to the checkout.
                    LorveZo.Tool.TraceManager.SysLogsManager.Instance.AddLogs(
                        $"外卖不结账，订单ID：{orderId}，订金额：{takewayEarnest} 小于总金额：{result.CheckoutDatas.NonGiveTotalPrice}");
                    return;
                }
                
                // The amount due is passed for both of the last two arguments. A false result only
                // logs the failure, with no print event, receipt or sync.
                if (OrderService.TakeawayOrderCheckout(orderId, discountAfterPrice, realpayamount, realpayamount))
                {
                    // The print event is published before the receipt data is assembled.
                    this._eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                    //打印回正服务
                    LorveZo.DataTransportObject.Print.PayTypeEnum pay;
                    // Maps the takeaway pay-type text to the print enum. Only the exact lowercase
                    // strings cash, card, wxpay and alipay are recognised; anything else,
                    // including null, prints as cash.
                    switch (result.TakeawayInfo.PayType)
                    {
                        case "cash":
                            pay = LorveZo.DataTransportObject.Print.PayTypeEnum.Cash;
                            break;
                        case "card":
                            pay = LorveZo.DataTransportObject.Print.PayTypeEnum.Bank;
                            break;
                        case "wxpay":
                            pay = LorveZo.DataTransportObject.Print.PayTypeEnum.WXPay;
                            break;
                        case "alipay":
                            pay = LorveZo.DataTransportObject.Print.PayTypeEnum.AliPay;
                            break;
                        default:
                            {
                                pay = LorveZo.DataTransportObject.Print.PayTypeEnum.Cash;
                                break;
                            }
                    }
                    
                    var dispresult = result.CheckoutDatas;

                    // Fills the order-info record that supplies the discount fields for the
                    // receipt. TotalPrice adds the gift discount back onto the non-gift total,
                    // giving the price before gifts.
                    LorveZo.DataTransportObject.OrderManagementModel.KcCOrderInfoDTO orderInfoDto =
                        new LorveZo.DataTransportObject.OrderManagementModel.KcCOrderInfoDTO
                        {
                            CashCoupon = dispresult.CouponDiscount,
                            ChangePrice = dispresult.ChangePrice,
                            CheckType = result.TakeawayInfo.PayType,
                            DiscountPrice = dispresult.DiscountTotal,
                            Earnest = dispresult.Earnest,
                            FeatureDiscount = dispresult.PrivilegeDiscount,
                            FinalPrice = dispresult.YingShouAfterRound.ToString(),
                            FuckPrice = dispresult.YingShouAfterRound,
                            GiveDiscount = dispresult.GiveDiscount,
                            Invoice = dispresult.Invoice,
                            IsDone = (byte)1,
                            IsSyn = (byte)0,
                            MemberDiscount = dispresult.MemberTotalDiscount,
                            OrderId = dispresult.OrderId.ToString(),
                            PointDiscount = dispresult.PointDiscount,
                            RealPrice = realpayamount.ToString(),
                            ReceivablePrice = dispresult.ReceivablePrice,
                            RefundEarnest = dispresult.RefundEarnest,
                            RoundPrice = dispresult.RoundDiscount,
                            ServerChangeTimes = 0,
                            ServerId = "",
                            ServiceCharge = 0,
                            SN = dispresult.OrderSn,
                            TotalPrice = (dispresult.NonGiveTotalPrice + dispresult.GiveDiscount).ToString(),
                            UsePointNum = dispresult.PointCostCount
                        };
                    orderInfoDto.DiscountPrice = dispresult.DiscountTotal;
                    // Builds the discount breakdown from space-separated labelled parts, each
                    // added only when its amount is positive (the rounding part when non-zero).
                    // For example, a member discount of 5 and a coupon of 10 give "[会员优惠:5
                    // 代金券优惠:10 ]".
                    orderInfoDto.DiscountDetail = orderInfoDto.RoundPrice != 0 ? string.Format("取舍金额:{0} ", orderInfoDto.RoundPrice) : "";
                    orderInfoDto.DiscountDetail += orderInfoDto.GiveDiscount > 0 ? string.Format("赠送金额:{0} ", orderInfoDto.GiveDiscount) : "";
                    orderInfoDto.DiscountDetail += dispresult.ActivityRechargeDiscount > 0 ? string.Format("充值满减优惠:{0} ", dispresult.ActivityRechargeDiscount) : "";
                    orderInfoDto.DiscountDetail += dispresult.MemberTotalDiscount > 0 ? string.Format("会员优惠:{0} ", dispresult.MemberTotalDiscount) : "";
                    orderInfoDto.DiscountDetail += dispresult.WipeDiscount > 0 ? string.Format("抹零优惠:{0} ", dispresult.WipeDiscount) : "";
                    orderInfoDto.DiscountDetail += dispresult.PrivilegeDiscount > 0 ? string.Format("权限折扣({0}折)优惠:{1} ", dispresult.PrivilegePercent, dispresult.PrivilegeDiscount) : "";
                    orderInfoDto.DiscountDetail += dispresult.CouponDiscount > 0 ? string.Format("代金券优惠:{0} ", dispresult.CouponDiscount) : "";
                    orderInfoDto.DiscountDetail += result.COrder.Voucher_discount > 0 ? string.Format("优惠券优惠:{0} ", result.COrder.Voucher_discount) : "";
                    orderInfoDto.DiscountDetail += dispresult.PointDiscount > 0 ? string.Format("积分抵现优惠:{0} ", dispresult.PointDiscount) : "";
                    // An empty breakdown stays empty instead of becoming a bare pair of brackets.
                    orderInfoDto.DiscountDetail = orderInfoDto.DiscountDetail.Length > 0 ? string.Format("[{0}]", orderInfoDto.DiscountDetail) : "";

                    List<LorveZo.DataTransportObject.Print.OrderGoods> gs = new List<LorveZo.DataTransportObject.Print.OrderGoods>();
                    // The goods list is fetched with the order id from the message, and that
                    // same value is printed as OrderId.
                    gs = CommonServices.GetPrintOrderGoods(result.OrderGoodsList, orderId.ToString());

                    // The collection detail lists the deposit and any deposit refund. Unlike the
                    // discount breakdown, it is wrapped in brackets even when empty, giving "[]";
                    // trailing spaces are trimmed first.
                    string collectionDetail = string.Empty;
                    if (dispresult.Earnest > decimal.Zero)
                    {
                        collectionDetail += string.Format("订金收款（{0}）:{1} ", dispresult.EarnestFrom, dispresult.Earnest);
                    }

                    if (dispresult.RefundEarnest > decimal.Zero)
                    {
                        collectionDetail += string.Format(",退订金到{0}:{1} ", dispresult.RefundEarnestTo, dispresult.RefundEarnest);
                    }
                    collectionDetail = string.Format("[{0}]", collectionDetail.TrimEnd(' '));


                    // Member balance, card, points and name go on the receipt only when the
                    // calculation returned a member.
                    LorveZo.DataTransportObject.Print.CustomerInfo memberInfo = null;
                    if (result.MemInfo != null)
                    {
                        memberInfo = new LorveZo.DataTransportObject.Print.CustomerInfo
                        {
                            Balance = result.MemInfo.Account_amount,
                            CustomerCard = result.MemInfo.Sid,
                            Point = result.MemInfo.Total_point,
                            CustomerName = result.MemInfo.Name
                        };
                    }

                    // A new print manager is created for each checkout. The printed order uses the
                    // amount due as FinalPrice and the same pre-gift total as the order-info
                    // record, plus this device's id and the current staff.
                    MiviDor.PrintHelper.PrintManager mg =
                        new MiviDor.PrintHelper.PrintManager();
                    mg.CheckoutPrint(new LorveZo.DataTransportObject.Print.Order
                    {
                        Action = LorveZo.DataTransportObject.Print.PrintActionEnum.Check,
                        CreateTime = createtime.ToString("yyyy-MM-dd HH:mm:ss"),
                        DeviceId = LorveZo.Tool.Config.ConfigManager.Instance.Config.GUID,
                        FinalPrice = realpayamount,
                        From = from,
                        Goods = gs,
                        OrderId = orderId.ToString(),
                        OrderType = LorveZo.DataTransportObject.Print.OrderTypeEnum.Takeaway,
                        PayType = pay,
                        SN = dispresult.OrderSn,
                        Snack = null,
                        StaffId = LorveZo.SqlServiceHelper.Services.EmployeeService.GetStaffId(),
                        StaffName = SystemValue.RealName,
                        TotalPrice = dispresult.NonGiveTotalPrice + dispresult.GiveDiscount,
                        DiscountPrice = orderInfoDto.DiscountPrice,
                        DiscountDetail = orderInfoDto.DiscountDetail,
                        PrivilegeName = orderInfoDto.PrivilegeName,
                        CollectionDetail = collectionDetail,
                        MemberInfo = memberInfo,
                        TakeawayInfo = result.TakeawayInfo
                    });

                    // After printing, the order is synced using the id from the message, and the
                    // operation log using the calculation's OrderId text; then success is logged.
                    LorveZo.SqlServiceHelper.Services.CommonServices.PhpOrderSync(orderId.ToString());
                    LorveZo.SqlServiceHelper.Services.CommonServices.PhpOperateLogSync(orderInfoDto.OrderId);
                    SysLogsManager.Instance.AddLogs($"外卖直接结账成功:{orderId}");
                }
                else
                {
                    SysLogsManager.Instance.AddLogs($"外卖直接结账失败:{orderId}");
                }
            }
        }

        /// <summary>
        /// Applies a voucher code to the current order. Spaces anywhere in the code are removed
        /// first, and yid must not be null because Replace is called on it directly.
        /// </summary>
        private void YouHuiQuan(string yid)
        {
            yid = yid.Replace(" ", "");
            if (yid.Length > 0)
            {
                // Retail looks the voucher up through VoucherService and stores it locally. Hall
                // and every other industry type go through the HTTP search below.
                if (this._industryType == IndustryType.Retail)
                {
                    // The search request carries the session token, this device's id and the
                    // voucher number, and is sent serialised as JSON.
                    LorveZo.SqlServiceHelper.Model.VoucherSearchModel model = new LorveZo.SqlServiceHelper.Model.VoucherSearchModel();
                    model.Token = LorveZo.Tool.Config.SystemValue.Token;
                    model.DeviceSid = LorveZo.Tool.Config.ConfigManager.Instance.Config.GUID;
                    model.VoucherNumber = yid;

                    bool isSuccess = false;
                    string msg = "";
                    string updateMessage = "";
                    string content = LorveZo.Tool.JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToString(model);
                    var result = LorveZo.SqlServiceHelper.Services.VoucherService.RemoteSearchVoucher(content, out isSuccess, out msg, out updateMessage);

                    // A lookup counts as found only when the result, its voucher and its
                    // voucher-order record all come back; otherwise only msg is used.
                    if (result != null && result.CVoucher != null && result.CVoucherOrder != null)
                    {
                        // The voucher order is linked to the voucher's id before both are saved,
                        // so the stored order points at the stored voucher.
                        result.CVoucherOrder.Voucher_id = result.CVoucher.Id;
                        LorveZo.SqlServiceHelper.Services.VoucherService.UpdateVoucherOrder(result.CVoucherOrder);
                        LorveZo.SqlServiceHelper.Services.VoucherService.UpdateVoucher(result.CVoucher);
                        // Only e_cash and e_discount vouchers have their rule record linked to the
                        // voucher and voucher order and saved.
                        if (result.CVoucher.Type == "e_cash" || result.CVoucher.Type == "e_discount")
                        {
                            result.Rule.CVoucherId = result.CVoucher.Id;
                            result.Rule.CVoucherOrderId = result.CVoucherOrder.Id;
                            LorveZo.SqlServiceHelper.Services.VoucherService.UpdateVoucherSetting(result.Rule);
                        }
                        // The discount is computed over the current order's goods with gifts
                        // filtered out; _orderid must parse as an integer.
                        var oginfo = OrderLogic.Instance.GetKcOrderGoodInfoByOrderId(int.Parse(_orderid), false);
                        List<HistoryGoodDTO> listFood = oginfo.Goods.ToList().FindAll(it => !it.IsGive);
                        
                        decimal totalPrice = GoodsDataService.CalculateTotalPrice(listFood, false);
                        string message2 = "";
                        decimal dis = GetVoucherDiscount(result.CVoucher, result.CVoucherOrder, result.Rule, listFood, totalPrice, out message2, true);//统计无折扣信息

                        // A negative discount is treated as rejection. Its message is shown if
                        // there is one, and the order's coupon is left unchanged.
                        if (dis < 0)
                        {
                            if (!string.IsNullOrEmpty(message2))
                                HttpBaseHelper.Instance.ShowMessage(message2, "提示");
                        }
                        else
                        {
                            // On acceptance, the code is stored on the order and the view shows
                            // the voucher's name, validity window and discount. Unlike the other
                            // two branches, this one sets neither YouHuiQuanInfo nor FinalPrice.
                            LorveZo.SqlServiceHelper.Services.OrderService.UpdateCOrderCoupon(int.Parse(_orderid), yid);
                            this.RespondSearchVoucherDTOViewModel = new DtoMapDtoModel.RespondSearchVoucherDTOViewModel
                            {
                                EndTime = result.CVoucherOrder.End_time.ToString("yyyy-MM-dd HH:mm:ss"),
                                Name = result.CVoucher.Name,
                                StartTime = result.CVoucherOrder.Start_time.ToString("yyyy-MM-dd HH:mm:ss"),
                                Discount = new DtoMapDtoModel.VoucherDiscountDTOViewModel
                                {
                                    VoucherDiscount = dis.ToString()
                                }
                            };

                        }
                    }
                    else
                    {
                        // A failed lookup with an empty message shows nothing.
                        if (!string.IsNullOrEmpty(msg))
                        {
                            HttpBaseHelper.Instance.ShowMessage(msg, "提示");
                        }
                    }
                }
                else if (this._industryType == IndustryType.Hall)
                {
                    // Hall searches send the seat id along with the code and the order id.
                    var requestData = new RequestSearchVoucherDTO()
                    {
                        KeyWord = yid,
                        SeatId = this._seatId,
                        OrderId = _orderid
                    };
                    var respondData = new RespondSearchVoucherDTO();
                    // The view model is assigned before the success flag is checked, so on failure
                    // it holds whatever Excute returned while the message is shown.
                    this.RespondSearchVoucherDTOViewModel = ExcuteExtenssion.Excute<RequestSearchVoucherDTO, RespondSearchVoucherDTO, RespondSearchVoucherDTOViewModel>(requestData, requestData, respondData, this._searchVoucherUrl, out bool b, out string msg);
                    if (!b)
                    {
                        HttpBaseHelper.Instance.ShowMessage(msg, "提示");
                        return;
                    }

                    this.YouHuiQuanInfo = string.Format("{0},{1},",
                                          this.RespondSearchVoucherDTOViewModel.Name, this.RespondSearchVoucherDTOViewModel.Rule);
                    this.FinalPrice = ToDouble(this.RespondSearchVoucherDTOViewModel.Discount.FinalPrice);
                }
                else
                {

                    // Every industry type other than Retail and Hall uses the takeaway request,
                    // which carries no seat id.
                    var requestData = new RequestTakeAwaySearchVoucherDTO()
                    {
                        KeyWord = yid,
                        OrderId = _orderid
                    };
                    var respondData = new RespondSearchVoucherDTO();
                    this.RespondSearchVoucherDTOViewModel = ExcuteExtenssion.Excute<RequestTakeAwaySearchVoucherDTO, RespondSearchVoucherDTO, RespondSearchVoucherDTOViewModel>(requestData, requestData, respondData, this._searchVoucherUrl, out bool b, out string msg);

                    // Failure handling matches the Hall branch: the message is shown and the
                    // method stops, and otherwise name, rule and final price are copied.
                    if (!b)
                    {
                        HttpBaseHelper.Instance.ShowMessage(msg, "提示");
                        return;
                    }

                    this.YouHuiQuanInfo = string.Format("{0},{1},",
                                          this.RespondSearchVoucherDTOViewModel.Name, this.RespondSearchVoucherDTOViewModel.Rule);
                    this.FinalPrice = ToDouble(this.RespondSearchVoucherDTOViewModel.Discount.FinalPrice);
                }

            }
            else
            {
                // Reached when the code is empty after spaces are removed.
                HttpBaseHelper.Instance.ShowMessage("请使用正确的优惠券", "提示");
            }
        }
    }
}
