/*
 * Computes every checkout figure for one order. It loads the order, its goods, member, level,
 * merchant, takeaway and privilege data, then works out each discount type from a single
 * chargeable base. It then offsets any deposit, rounds the amount, applies the wipe-off and packs
 * all of it into a CalculateReturn. GetCheckoutDiscounts calls GetVoucherDiscount for the order's
 * voucher; that helper returns -1 for an unusable voucher, and the caller then keeps a zero
 * voucher discount. The calculation writes the pre-deposit amount due into the shared field
 * _priceWithEarnest and may fill SystemValue.CurCheckoutMerchantInfo, which later calls reuse.
 */
#region 命名空间引用

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using WpfClient.Modules.HallModule.View;
using LorveZo.DataTransportObject.Coupon;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Member;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Service.Core.Dto;
using LorveZo.WpfClient.Business;

#endregion

namespace WpfClient.Modules.HallModule.ViewModel
{
    public sealed partial class CheckOutViewModel : ScViewModelBase, IDisposable
    {
        /// <summary>
        /// 根据要结账的订单号orderId获取计算所需的所有相关数据
        /// </summary>
        /// <param name="orderId">要结账的订单号</param>
        /// <param name="errorInfo">错误信息</param>
        /// <param name="isCheckout">是否是以结账为目的</param>
        /// <returns></returns>
        private CalculateReturn GetCheckoutDiscounts(int orderId, ref string errorInfo, bool isCheckout = true, IndustryType industryType = default(IndustryType))
        {
            // The whole calculation sits in one try block, so any exception (a failed lookup, a
            // bad number or bad JSON) becomes errorInfo plus a null result. Callers must test for
            // null instead of catching.
            try
            {
                //非赠送商品折合总价
                List<HistoryGoodDTO> nonGiveGoodsList = null;
                //订单
                OrderDto order = null;
                //当前会员优惠卷
                List<CustomCashCouponRecord> cashCouponRecords = null;
                //会员的储值券
                VouchersDto voucher = null;
                //订单中包含的商家信息
                MerchantForCheckout merchantInfo = null;
                //会员的等级信息
                MemberLevelIdDto memLevelInfo = null;
                ////会员的信息
                MemberDto memInfo = null;
                ////会员使用的权益
                PrivilegeBeansDTO privilegeInfo = null;
                //外卖订单信息
                TakeAwayOrderDTO takeawayOrderDto = null;
                //获取本次结账是否是应连台要求
                bool isSetMealCheckout = true;
                //获取要结算的订单的所有商品
                //指定订单的菜品信息
                var resulth = OrderLogic.Instance.GetKcOrderGoodInfoByOrderId(orderId, isSetMealCheckout);
                //指定订单的菜品信息
                nonGiveGoodsList = resulth.Goods.ToList();
                //当前订单
                order = OrderLogic.Instance.GetOrder(orderId);
                // Without the order there is no member id, coupon, privilege or wipe-off data to
                // work from, so the method stops here with a message.
                if (order == null)
                {
                    errorInfo = "订单信息获取失败";
                    return null;
                }
                // Only a positive member id makes this a member checkout. A member without a level
                // record aborts the checkout, because the rebate branch below reads
                // memLevelInfo.Tongyi and memLevelInfo.Rebate.
                if (order.Member_id.HasValue && order.Member_id.Value > 0)
                {
                    memInfo = MemberLogic.Instance.QueryMembersById(order.Member_id.Value);

                    memLevelInfo = LorveZo.SqlServiceHelper.Services.MemberService.GetMemberLevelIdModel(order.Member_id.Value);

                    if (memLevelInfo == null)
                    {
                        errorInfo = "没有找到会员的等级信息";
                        return null;
                    }
                }
                else
                {
                    // Leaving memInfo null is what turns off member pricing and point use below,
                    // and it sends any deposit refund to cash instead of the member card.
                    memInfo = null;
                    memLevelInfo = null;
                }

                // Both fees start at zero, so for every industry other than takeout they add
                // nothing to the chargeable base.
                decimal takeawayTotal = 0;
                decimal takeawayDeliverTotal = 0;
                if (industryType == IndustryType.Takeout)
                {
                    var takeawayInfo = TakeawayService.GetTakeawayInfo(orderId);
                    if (takeawayInfo != null)
                    {
                        takeawayTotal = takeawayInfo.Takeaway_price;
                        takeawayDeliverTotal = takeawayInfo.Deliver_Price;
                        // The earnest on this DTO becomes the takeout deposit further down, and
                        // OnTime is stored as a formatted string rather than a DateTime.
                        takeawayOrderDto = new TakeAwayOrderDTO
                        {
                            ActiveArr = takeawayInfo.Active_arr.ToString(),
                            Address = takeawayInfo.Address,
                            ContectPhone = takeawayInfo.Contact_phone,
                            Name = takeawayInfo.Contact_name,
                            PackagePrice = takeawayInfo.Takeaway_price,
                            DeliverPrice = takeawayInfo.Deliver_Price,
                            OnTime = takeawayInfo.Ontime.ToString("yyyy-MM-dd HH:mm:ss"),
                            Mark = takeawayInfo.Mark,
                            Earnest = takeawayInfo.Earnest,
                            PayType = takeawayInfo.Pay_type
                        };
                    }
                }
                // Merchant checkout settings are loaded once and cached in SystemValue. Later
                // checkouts reuse the cached object, and this method never reloads it.
                if (SystemValue.CurCheckoutMerchantInfo == null)
                {
                    SystemValue.CurCheckoutMerchantInfo = merchantInfo = MerchantsLogic.Instance.GetMerchantForCheckout();
                }
                else
                {
                    merchantInfo = (MerchantForCheckout)SystemValue.CurCheckoutMerchantInfo;
                }
                if (merchantInfo == null)
                {
                    errorInfo = "商家信息获取失败";
                    return null;
                }


                PrivilegeDto privilegeDto = null;
                // Privilege_beans holds a JSON array and only its first entry is used. Desc is
                // overwritten with the privilege's name, or with an empty string when no privilege
                // record is found.
                if (!string.IsNullOrEmpty(order.Privilege_beans))
                {
                    var privilegeBeansDtos = JsonConvert.DeserializeObject<List<PrivilegeBeansDTO>>(order.Privilege_beans);
                    if (privilegeBeansDtos != null && privilegeBeansDtos.Any())
                    {
                        privilegeInfo = privilegeBeansDtos.First();
                        privilegeDto = PrivilegeLogic.Instance.GetPrivilege(privilegeInfo.ID);
                        privilegeInfo.Desc = privilegeDto != null ? privilegeDto.Name : "";
                    }
                }
                //赠送的商品
                var giveGoodsList = nonGiveGoodsList.FindAll(it => it.IsGive && !it.IsDelete);
                //非赠送的商品
                var nonGiveGoodsList2 = nonGiveGoodsList.FindAll(it => !it.IsGive && !it.IsDelete);//获取非赠送的商品


                // Only goods that are neither gifts nor deleted count. takeawayTotalPrice adds the
                // packaging and delivery fees and is the base for every discount in all
                // industries. For example, goods 100 + packaging 3 + delivery 5 = 108; outside
                // takeout the base is just 100.
                decimal nonGiveTotalPrice = GoodsDataService.CalculateTotalPrice(nonGiveGoodsList2);
                decimal takeawayTotalPrice = nonGiveTotalPrice + takeawayTotal + takeawayDeliverTotal;
                // The gift value is not charged. It is only reported as GiveDiscount and added
                // back when DiscountTotal is built.
                decimal giveTotalPrice = giveGoodsList.Any() ? GoodsDataService.CalculateTotalPrice(giveGoodsList) : 0;


                // Each accumulator starts at zero. A branch that does not run leaves its amount at
                // zero, and the amount still enters the discount sum below.
                decimal chargeableTotal = 0;
                decimal customGoodsPriceTotal = 0;
                decimal rebateGoodsPriceTotal = 0;
                decimal memberDiscountTotal = 0;
                decimal wipeZero = 0;
                decimal privilegeTotal = 0;
                decimal couponTotal = 0;
                decimal voucherPriceCount = 0;
                decimal pointDiscountCount = 0;
                int pointCostCount = 0;

                decimal earnestCount = 0;
                decimal backEarnestCount = 0;
                string earnestType = "";
                // Where the deposit comes from depends on the industry. Snack orders look it up
                // from the order service, takeout uses the takeaway record's earnest, and every
                // other industry has none.
                if (industryType == IndustryType.Snack)
                {
                    //押金
                    earnestCount = OrderService.GetSnackEarnest(OrderId);
                }
                else if (industryType == IndustryType.Takeout)
                {
                    earnestCount = takeawayOrderDto != null ? takeawayOrderDto.Earnest : 0;
                }
                else
                {
                    earnestCount = 0;
                }
                // The deposit payment type is fetched only when there is a deposit; otherwise
                // EarnestFrom stays empty.
                if (earnestCount > 0)
                {
                    earnestType = OrderService.GetEarnestPaytype(orderId.ToString());
                }


                // A recharge activity rules out every other discount, because the else branch with
                // member, privilege, coupon, voucher, point and wipe-off logic is skipped. Rate is
                // in tenths: Rate 8 means the customer pays 80%, so a base of 108 gives 108 × 0.2
                // = 21.6 off.
                if (order.Activity_recharge_id > 0)
                {
                    var activityRechargeRate = ActivityRechargeLogic.Instance.GetActivityRechargeRate(order.Activity_recharge_id);

                    // 如果有储值优惠，那么这个优惠最大，会员优惠等其它优惠不能使用（EVT-668）
                    chargeableTotal = takeawayTotalPrice * (1 - activityRechargeRate.Rate / 10M);
                }
                else
                {
                    if (memInfo != null)
                    {
                        // A good qualifies for member pricing only when both its own member price
                        // type and its kind's member price type are something other than "normal".
                        var ableDiscountedGoods = nonGiveGoodsList2.FindAll(it => it.Member_price_type != "normal" && it.Kind_Member_Price_Type != "normal");
                        //会员自定义空间：根据会员折扣形式进行划分
                        var otherMemberPriceList = new List<HistoryGoodDTO>();

                        // Each qualifying good either matches a special-price record for its goods
                        // id, kind id and the member's level, or falls back to the percentage
                        // rebate list. With no special-price records at all, every qualifying good
                        // falls back.
                        var goodsLevelPriceRecords = GoodsLevelPriceLogic.Instance.GetGoodsLevelPriceRecords();
                        if (goodsLevelPriceRecords.Any())
                        {
                            var customMemberPriceList2 = new List<HistoryGoodDTO>();
                            foreach (var good in ableDiscountedGoods)
                            {
                                // GoodId and KindId are strings on the DTO, so the numeric ids
                                // from the price records are converted to strings before
                                // comparing.
                                var goodsLevelPrice = goodsLevelPriceRecords.FirstOrDefault(it => it.Goods_id.ToString() == good.GoodId && it.Kind_id.ToString() == good.KindId && it.Level_id == memInfo.Member_level_id);
                                good.CustomPrice = goodsLevelPrice != null ? goodsLevelPrice.Price : decimal.Parse(good.Price);
                                if (goodsLevelPrice != null)
                                {
                                    good.CustomPrice = goodsLevelPrice.Price;
                                    customMemberPriceList2.Add(good);
                                }
                                else
                                {
                                    otherMemberPriceList.Add(good);
                                }
                            }
                            // The special-price total is the only total in this method computed
                            // with the extra true argument, which is passed only for these goods.
                            customGoodsPriceTotal = GoodsDataService.CalculateTotalPrice(customMemberPriceList2, true);
                        }
                        else
                        {
                            otherMemberPriceList.AddRange(ableDiscountedGoods);
                        }

                        // Goods without a special price get a percentage rebate. When Tongyi is
                        // not 1, the rebate comes from the level's per-category entry, and a good
                        // whose category has no entry gets nothing. When Tongyi is 1, the
                        // level-wide Rebate applies to all of them.
                        if (otherMemberPriceList.Any())
                        {
                            if (memLevelInfo.Tongyi != 1)
                            {
                                var levelCategoryDtos = LevelCategoryLogic.Instance.GetLevelCategories(memLevelInfo.Id);
                                foreach (var good in otherMemberPriceList)
                                {
                                    var levelCategory = levelCategoryDtos.FirstOrDefault(it => it.Cate_id == good.CategoryId);
                                    if (levelCategory != null)
                                    {
                                        // Rebate is the percentage the member pays. With Rebate
                                        // 85, a line totalling 40 adds 40 × 0.15 = 6 to the rebate
                                        // total, and a unit price of 20 gets CustomPrice 17.
                                        decimal discount = (decimal)levelCategory.Rebate / 100;
                                        var totalPrice = GoodsDataService.CalcSingleGoodPrice(good) * (1 - discount);
                                        var price = decimal.Parse(good.Price);
                                        good.CustomPrice = price * discount;
                                        rebateGoodsPriceTotal += totalPrice;
                                    }
                                }
                            }
                            else
                            {
                                foreach (var good in otherMemberPriceList)
                                {
                                    // This is the same arithmetic as the per-category case, but
                                    // every remaining good uses the level's single Rebate value.
                                    decimal discount = (decimal)memLevelInfo.Rebate / 100;
                                    var totalPrice = GoodsDataService.CalcSingleGoodPrice(good) * (1 - discount);
                                    var price = decimal.Parse(good.Price);
                                    good.CustomPrice = price * discount;
                                    rebateGoodsPriceTotal += totalPrice;
                                }
                            }
                        }
                        // 会员所获得的总优惠
                        memberDiscountTotal = customGoodsPriceTotal + rebateGoodsPriceTotal;
                    }
                    // Other_discount is the wipe-off. It is kept out of discountTotal and
                    // subtracted only after rounding.
                    wipeZero = order.Other_discount;
                    //根据订单上的权益信息获取 最终的权益记录
                    if (privilegeDto != null)
                    {
                        // Category_id is a comma-separated list of integer category ids. A
                        // non-numeric entry throws, and the catch block reports it.
                        var categoryIds = privilegeDto.Category_id.Split(new[] { ',' }).ToList();
                        var supportCateIds = new List<int>();
                        categoryIds.ForEach(it => supportCateIds.Add(int.Parse(it)));
                        //需求确定：按照参与权益计费的非赠送商品进行折扣计算
                        foreach (var good in nonGiveGoodsList2)
                        {
                            if (supportCateIds.Contains(good.CategoryId))
                            {
                                // The privilege Discount is a string in tenths. With "9", each
                                // good in a supported category contributes 10% of its line price,
                                // so a 50 line adds 5.
                                privilegeTotal += GoodsDataService.CalcSingleGoodPrice(good) * (1 - decimal.Parse(privilegeInfo.Discount) / 10);
                            }
                        }
                    }
                    //会员优惠券记录
                    cashCouponRecords = MerchantEventCashCouponRecordLogic.Instance.GetCashCouponRecordsPartProps(orderId);
                    // Each coupon record gives at most its face value times its count, and at most
                    // the total it may apply to. The sum of all records is then capped at the
                    // base. For example, two records worth 20 each, each eligible on 30, give 40,
                    // and with a base of 35 couponTotal becomes 35.
                    if (cashCouponRecords != null && cashCouponRecords.Any())
                    {
                        decimal totalGoodsPrice = 0;
                        foreach (var c in cashCouponRecords)
                        {
                            // 优抵只能使用指定菜品分类下的菜品( EVT-443)
                            var useGoodsList = nonGiveGoodsList2;
                            List<int> notSupportCateIds = new List<int>();
                            // Cate_no is a JSON array of category ids on which the coupon may not
                            // be used.
                            if (!string.IsNullOrEmpty(c.Cate_no))
                            {
                                List<string> notSupportCateList = JsonConvert.DeserializeObject<List<string>>(c.Cate_no);
                                notSupportCateList.ForEach(it => notSupportCateIds.Add(int.Parse(it)));
                            }

                            decimal totalPrice = 0;
                            if (notSupportCateIds.Any())
                            {
                                // With exclusions, the eligible total is recomputed from the
                                // remaining goods and leaves out the takeaway fees. Without
                                // exclusions, the full base including the fees is used.
                                useGoodsList = nonGiveGoodsList2.FindAll(it => !notSupportCateIds.Exists(cateId => cateId == it.CategoryId));
                                totalPrice = GoodsDataService.CalculateTotalPrice(useGoodsList);

                            }
                            else
                            {
                                // 不限制商品不可混合价格
                                totalPrice = takeawayTotalPrice;
                            }

                            // Face value times the number of coupons in this record.
                            var damount = (decimal)c.Par * c.Number;
                            totalGoodsPrice += totalPrice >= damount ? damount : totalPrice;


                        }
                        // The cap keeps all coupons together from exceeding the base, so they
                        // alone can never make the amount due negative.
                        couponTotal = totalGoodsPrice >= takeawayTotalPrice ? takeawayTotalPrice : totalGoodsPrice;
                    }


                    //会员储值卡记录
                    if (!string.IsNullOrEmpty(order.Coupon))
                    {

                        // When both the voucher and its voucher order are found, the discount is
                        // recalculated; a -1 result leaves voucherPriceCount at zero. When either
                        // is missing, the discount stored on the order is used instead.
                        voucher = VouchersLogic.Instance.GetVoucher(order.Coupon);
                        var voucherOrder = VouchersLogic.Instance.GetVoucherOrder(order.Coupon);
                        if (voucher != null && voucherOrder != null)
                        {
                            var voucherRule = VoucherService.GetVoucherRule(voucherOrder.Id);

                            var error = "";
                            // The voucher sees the goods total without takeaway fees, unlike the
                            // base used for coupons and points.
                            var disc = GetVoucherDiscount(voucher, voucherOrder, voucherRule, nonGiveGoodsList2, nonGiveTotalPrice, out error, isCheckout);
                            if (disc >= 0)
                                voucherPriceCount = disc;
                        }
                        else
                        {
                            voucherPriceCount = order.Voucher_discount;
                        }

                    }
                    //使用积分
                    if (order.Use_point == 1)
                    {
                        // Points apply only when the order asks for them, the member has a
                        // positive balance and the base is strictly above the merchant's minimum
                        // order amount.
                        if (memInfo != null && memInfo.Total_point > 0 && takeawayTotalPrice > merchantInfo.Order_min_amount)
                        {
                            // The cap is Order_max_pre percent of the base after the rebate and
                            // privilege discounts only. For example, a base of 200 with a rebate
                            // of 20 and Order_max_pre 10 gives 18. At a Point_cost of 0.01, 5000
                            // points are worth 50, which exceeds 18, so 18 is deducted.
                            decimal upperLimit = (takeawayTotalPrice - rebateGoodsPriceTotal - privilegeTotal) * merchantInfo.Order_max_pre / 100;
                            decimal pointToPriceNum = memInfo.Total_point * merchantInfo.Point_cost;
                            //获取使用最少的积分抵扣金额
                            if (upperLimit < pointToPriceNum && merchantInfo.Point_cost > 0)
                            {
                                pointDiscountCount = upperLimit;
                                // Rounding up means the points spent cover at least the capped
                                // amount: 18 / 0.01 gives 1800 points.
                                pointCostCount = (int)Math.Ceiling(upperLimit / merchantInfo.Point_cost);
                            }
                            else
                            {
                                // When the balance is worth no more than the cap, the whole
                                // balance and its full value are used.
                                pointDiscountCount = pointToPriceNum;
                                pointCostCount = memInfo.Total_point;
                            }
                        }
                    }
                }

                //可优惠总价合计
                decimal discountTotal = chargeableTotal + customGoodsPriceTotal + rebateGoodsPriceTotal + privilegeTotal + couponTotal + voucherPriceCount + pointDiscountCount;//总优惠


                //需要支付给快餐店的总金额（未四舍五入）
                decimal yingShou = takeawayTotalPrice > discountTotal ? takeawayTotalPrice - discountTotal : 0;
                // Any part of the deposit beyond the amount due is returned to the customer
                // through this value.
                decimal refundEarnest = 0;

                // _priceWithEarnest keeps the amount due after discounts but before the deposit
                // offset, for other parts of the class.
                _priceWithEarnest = yingShou;
                // The deposit is first set against the amount due. With 80 due and a 50 deposit,
                // 30 remains due. With 30 due and a 50 deposit, nothing is due and 20 is refunded.
                if (earnestCount <= yingShou)
                {
                    yingShou = yingShou - earnestCount;
                }
                else
                {
                    refundEarnest = earnestCount - yingShou;
                    yingShou = 0;
                }
                //四舍五入后应支付的总价
                decimal yingShouAfterRound = CommonServices.CalcRoundPrice(yingShou);
                // RoundDiscount is reported as the signed difference that CalcRoundPrice made to
                // the deposit-adjusted amount.
                decimal roundOff = yingShouAfterRound - yingShou;

                // The wipe-off is taken off the already rounded amount, and that result is rounded
                // once more when YingShouAfterRound is stored.
                if (wipeZero > 0)
                {
                    yingShouAfterRound = yingShouAfterRound - wipeZero;
                }

                // DiscountTotal is the base plus gifts, minus the final amount due and the
                // deposit. For example, 108 + 10 − 70 − 0 = 48. OrderGoodsList returns the full
                // goods list, including gift and deleted lines.
                CalculateReturn calRt = new CalculateReturn
                {
                    CashCouponRecords = cashCouponRecords,
                    VoucherCoupon = voucher,
                    COrder = order,
                    MemInfo = memInfo,
                    MemLevelInfo = memLevelInfo,
                    MerchantInfo = merchantInfo,
                    OrderGoodsList = nonGiveGoodsList,
                    PrivilegeInfo = privilegeInfo,
                    TakeawayInfo = takeawayOrderDto,
                    CheckoutDatas = new CheckoutDatas()
                    {
                        ActivityRechargeDiscount = chargeableTotal,//储值优惠 通用
                        CouponDiscount = couponTotal,//优惠券抵扣
                        VoucherDiscount = voucherPriceCount,//储值卡优惠
                        CustomGoodsDiscount = customGoodsPriceTotal,//特价优惠
                        GiveDiscount = giveTotalPrice,//赠送菜品优惠 通用
                        MemberTotalDiscount = memberDiscountTotal,//会员优惠总和
                        NonGiveTotalPrice = takeawayTotalPrice,//非赠送菜品总优惠 通用
                        PointCostCount = pointCostCount,//积分抵费个数
                        PointDiscount = pointDiscountCount,//积分抵费优惠
                        PrivilegeDiscount = privilegeTotal,//会员权益优惠
                        RebateGoodsDiscount = rebateGoodsPriceTotal,//折扣菜品优惠
                        RoundDiscount = roundOff,
                        WipeDiscount = wipeZero,//抹零优惠
                        YingShouAfterRound = CommonServices.CalcRoundPrice(yingShouAfterRound),//应收总金额（四舍五入后）
                        DiscountTotal = takeawayTotalPrice + giveTotalPrice - yingShouAfterRound - earnestCount,//优惠
                        OrderId = orderId,
                        OrderSn = order.Sn.ToString(),
                        Earnest = CommonServices.CalcRoundPrice(earnestCount), //押金
                        EarnestFrom = earnestType,
                        RefundEarnestTo = refundEarnest > 0 ? (memInfo != null ? "会员卡" : "现金") : "",
                        RefundEarnest = CommonServices.CalcRoundPrice(refundEarnest),//需退还押金
                        PrivilegePercent = privilegeInfo == null ? "" : privilegeInfo.Discount,
                        PrivilegeName = privilegeInfo == null ? "" : privilegeInfo.Desc
                    }
                };
                return calRt;
            }
            catch (Exception ex)
            {
                errorInfo = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 根据券，券订单，所选商品获取优惠
        /// </summary>
        /// <param name="voucher"></param>
        /// <param name="voucherOrder"></param>
        /// <param name="rule"></param>
        /// <returns></returns>
        private decimal GetVoucherDiscount(VouchersDto voucher, VoucherOrdersDto voucherOrder, EVoucherRule rule,
            List<HistoryGoodDTO> nonGiveGoods, decimal nonGiveTotalPrice, out string errorInfo,
            bool checkVoucherTime)
        {

            // The result is a discount of zero or more, or -1 together with errorInfo when
            // checkVoucherTime is set and the voucher cannot be used. When it is not set, a used
            // or expired voucher or missing category limits give zero or a computed value instead
            // of -1.
            decimal rtVoucherDiscount = 0M;
            errorInfo = "";
            // The validity window uses local current time and includes both its start and its end.
            if (voucher != null && voucherOrder != null && voucherOrder.Start_time <= DateTime.Now && DateTime.Now <= voucherOrder.End_time)
            {
                // Whether the voucher was already used is checked only when checkVoucherTime is
                // set.
                if (checkVoucherTime && voucherOrder.Is_use == 1)
                {
                    errorInfo = "该券已被使用过";
                    return decimal.MinusOne;
                }
                //普通的优惠券
                if (voucher.Type == "coupon")
                {
                    // The discount value is in tenths: a value of 8 means 80% is paid, so a total
                    // of 150 gives 150 × 2 / 10 = 30 off.
                    if (voucher.Coupon_rule_type.ToLower() == "discount")
                    {
                        rtVoucherDiscount = nonGiveTotalPrice * (10 - voucher.Coupon_discount_value) / 10m;
                    }
                    else
                    {
                        // A "norule" cash voucher gives its face value, capped at the goods total.
                        if (voucher.Coupon_cash_type.ToLower() == "norule")
                        {
                            rtVoucherDiscount = voucher.Coupon_cash_value > nonGiveTotalPrice
                                ? nonGiveTotalPrice
                                : voucher.Coupon_cash_value;
                        }
                        else  //区间满减
                        {
                            // The first range rule whose inclusive Min..Max contains the total
                            // decides the discount, capped at that total. If no rule matches, the
                            // discount stays zero.
                            List<VoucherCashRulesDto> rules =
                                VouchersLogic.Instance.GetVoucherCashRules(voucher.Id);

                            if (rules.Any())
                            {
                                foreach (var rule0 in rules)
                                {
                                    if (rule0.Min <= nonGiveTotalPrice && nonGiveTotalPrice <= rule0.Max)
                                    {
                                        rtVoucherDiscount = rule0.Value > nonGiveTotalPrice
                                            ? nonGiveTotalPrice
                                            : rule0.Value;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (voucher.Type == "e_cash" || voucher.Type == "e_discount")  //电子币优惠券
                {
                    // The rule's own usability check against the goods total runs only at
                    // checkout.
                    if (checkVoucherTime)
                    {
                        if (!CanUseVoucher(rule, nonGiveTotalPrice))
                        {
                            return decimal.MinusOne;
                        }
                    }
                    decimal totalPrice = 0;
                    // allow_cate is a JSON string array. A first element of "all" or "none" acts
                    // as a keyword; any other list is treated as category ids and compared as
                    // strings.
                    string[] alllowCates = JsonConvert.DeserializeObject<string[]>(rule.allow_cate.ToString());
                    if (alllowCates != null && alllowCates.Length > 0)
                    {
                        if (alllowCates[0] == "all")  //使用所有商品的价格之和
                        {
                            totalPrice = nonGiveTotalPrice;
                        }
                        else if (alllowCates[0] == "none") //一律不允许使用
                        {
                            totalPrice = 0;
                        }
                        else // 使用部分商品的价格
                        {
                            var supportCateIds = alllowCates.ToList();
                            foreach (var good in nonGiveGoods)
                            {
                                if (supportCateIds.Contains(good.CategoryId.ToString()))
                                {

                                    totalPrice += GoodsDataService.CalcSingleGoodPrice(good);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Outside checkout, an empty category list leaves totalPrice at zero, so
                        // the discount works out to zero instead of an error.
                        if (checkVoucherTime)
                        {
                            errorInfo = "没有用于此优惠券的菜品分类，请检查云端菜品分类限制";
                            return decimal.MinusOne;
                        }
                    }

                    // The discount rule uses tenths here too, like the plain coupon. A cash rule
                    // is capped at the eligible total.
                    if (rule.coupon_rule_type.ToLower() == "discount")
                    {
                        rtVoucherDiscount = (totalPrice * (10 - rule.CouponDiscountVallue) / 10);   //打折
                    }
                    else
                    {
                        rtVoucherDiscount = totalPrice >= rule.coupon_cash_value ? rule.coupon_cash_value : totalPrice;
                    }
                }
            }
            else
            {
                // Outside checkout, a missing or out-of-window voucher yields zero without an
                // error message.
                if (checkVoucherTime)
                {
                    errorInfo = voucher == null ? "获取优惠券失败" : "优惠券已过有效期，请取消或重建优惠券";
                    return decimal.MinusOne;
                }
            }
            // A voucher type other than coupon, e_cash or e_discount falls through to this line
            // with zero.
            return rtVoucherDiscount;
        }
    }
}
