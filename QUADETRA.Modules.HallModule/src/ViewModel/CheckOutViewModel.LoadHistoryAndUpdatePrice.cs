/*
 * Loads the discount state of one checkout and turns it into the texts, visibility flags and price
 * that the checkout screen binds to. LoadHistoryCheckoutData chooses the source. For Takeout and
 * Snack it calls LoadHistoryCheckoutData_New, which builds RespondCheckOutDTOViewModel from a
 * locally computed GetCheckoutDiscounts result. For other industry types it sends a synchronous
 * request to _pageInitUrl, which InitInterface assigns per industry type, and maps the reply. It
 * then derives the privilege, coupon, member, point-to-cash and recharge-activity texts and calls
 * UpdatePrice, which fixes FinalPrice, adds a cash pay type and starts background work that
 * includes the second-screen refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Prism.Events;
using LorveZo.Service.Core.Dto;
using System.Reactive.Linq;
using LorveZo.Tool.CommonModel;
using Newtonsoft.Json;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.Config;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.DataTransportObject.Hall;
using LorveZo.Tool.DataTool;
using Microsoft.Practices.Prism;
using LorveZo.Tool.Extension;
using LorveZo.WpfClient.Business;
using Microsoft.Practices.ServiceLocation;
using System.Windows.Threading;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.WpfClient.Transport;
using DtoMapDtoModel;


namespace WpfClient.Modules.HallModule.ViewModel
{
    public sealed partial class CheckOutViewModel : ScViewModelBase, IDisposable
    {


        #region 加载本单历史

        /// <summary>
        /// 加载历史
        /// </summary>
        private void LoadHistoryCheckoutData_New()
        {
            // Cleared so that a later server-path load sends is_debts_clear=0; this path does not
            // otherwise read the flag.
            isRefundFirstInit = false;

            // _orderid is held as a string; int.Parse throws if it is empty or not a whole number.
            int orderid = int.Parse(_orderid);
            string errorInfo = "";
            // A null result counts as failure, and errorInfo, filled through ref, becomes the
            // message shown to the user.
            var calculateReturn = GetCheckoutDiscounts(orderid, ref  errorInfo,false, _industryType);
            if (calculateReturn == null)
            {
                // Returning here does not stop LoadHistoryCheckoutData, which carries on with
                // whatever RespondCheckOutDTOViewModel already held, or stops at its null check.
                HttpBaseHelper.Instance.ShowMessage(errorInfo, "结账提示");
                return;
            }

            // CheckoutDatas and COrder are dereferenced below without null checks, so a non-null
            // result must always carry both.
            var CheckoutDatas=calculateReturn.CheckoutDatas;
            var COrder=calculateReturn.COrder;
            var CashCouponRecords=calculateReturn.CashCouponRecords;
            var VoucherCoupon = calculateReturn.VoucherCoupon;
            var PrivilegeInfo = calculateReturn.PrivilegeInfo;
            var MemInfo = calculateReturn.MemInfo;
            var MerchantInfo = calculateReturn.MerchantInfo;
            var MemLevelInfo = calculateReturn.MemLevelInfo;

            // A new object replaces the previous one, so nothing from an earlier load survives on
            // this path. The Coupon set here is overwritten a few lines below.
            RespondCheckOutDTOViewModel = new RespondCheckOutDTOViewModel()
            {
                Alipay = SystemValue.IsAlipayApplyPassed.ToString(),
                Coupon = new CouponDTOViewModel(),
                Earnest = CheckoutDatas.Earnest.ToString(),
                OrderId = _orderid,
                PrintTxt = "",
                TotalPrice = COrder.Total_price.ToString(),
                YeeWx = SystemValue.IsWeixinApplyPassed.ToString()
            };
            // The list is always created, even with no records, so the coupon-text loop in
            // LoadHistoryCheckoutData can iterate it safely.
            RespondCheckOutDTOViewModel.CashCoupons = new List<CashCouponDTOViewModel>();
            if (CashCouponRecords != null && CashCouponRecords.Any())
            {
                CashCouponRecords.ForEach(it =>
                {
                    RespondCheckOutDTOViewModel.CashCoupons.Add(new CashCouponDTOViewModel()
                        {
                            Id = it.Id.ToString(),
                            Name = it.Name,
                            Number = it.Number.ToString(),
                            SellPrice = it.Sell_price.ToString()
                        });
                });
            }
            // A missing voucher leaves Coupon null, and the coupon-text step skips a null Coupon.
            // The dates use a fixed pattern, for example 2000-01-31 18:05:00.
            RespondCheckOutDTOViewModel.Coupon = VoucherCoupon == null ? null : new CouponDTOViewModel()
                {
                    EndTime = VoucherCoupon.End_time.ToString("yyyy-MM-dd HH:mm:ss"),
                    Name = VoucherCoupon.Name,
                    Rule = VoucherCoupon.Coupon_rule_type,
                    StartTime = VoucherCoupon.Start_time.ToString("yyyy-MM-dd HH:mm:ss")
                };
            RespondCheckOutDTOViewModel.PrivilegeBeans = PrivilegeInfo == null ? null : new PrivilegeBeansDTOViewModel()
                {
                    ID = PrivilegeInfo.ID,
                    Desc = PrivilegeInfo.Desc,
                    Discount = PrivilegeInfo.Discount
                };
            RespondCheckOutDTOViewModel.PayTypes = new List<PayTypeDTOViewModel>();
            // Only merchant pay types are copied here; UpdatePrice puts the cash entry at the
            // front later.
            var payTypes = MemberLogic.Instance.GetMerchantPayTypes();
            payTypes.ForEach(it =>
            {
                RespondCheckOutDTOViewModel.PayTypes.Add(new PayTypeDTOViewModel()
                {
                    Id = it.Id,
                    Name = it.Name
                });
            });
            // Three fields (FinalPrice, RealPrice and the one next to them) all take
            // YingShouAfterRound, the amount after rounding. UpdatePrice later parses FinalPrice
            // into the FinalPrice property. VoucherDiscount alone uses "F2", so 5 becomes "5.00",
            // while the others use the default ToString.
            RespondCheckOutDTOViewModel.Discount = new DiscountDTOViewModel()
            {
                ActivityRechargePrice = CheckoutDatas.ActivityRechargeDiscount.ToString(),
                CashCoupon = CheckoutDatas.CouponDiscount.ToString(),
                ChangePrice = CheckoutDatas.DiscountTotal.ToString(),
                FinalPrice = CheckoutDatas.YingShouAfterRound.ToString(),
                FuckPrice = CheckoutDatas.YingShouAfterRound.ToString(),
                InvoicePrice = COrder.Invoice.ToString(),
                MemberDiscount = CheckoutDatas.MemberTotalDiscount.ToString(),
                pointDiscount = (double?)CheckoutDatas.PointDiscount,
                PrivilegePrice = CheckoutDatas.PrivilegeDiscount.ToString(),
                RealPrice = CheckoutDatas.YingShouAfterRound.ToString(),
                RechargeDiscount = CheckoutDatas.ActivityRechargeDiscount.ToString(),
                RefundEarnest = CheckoutDatas.RefundEarnest.ToString(),
                RoundPrice = CheckoutDatas.RoundDiscount.ToString(),
                TotalPrice = COrder.Total_price.ToString(),
                usePointNum = CheckoutDatas.PointCostCount,
                VoucherDiscount = CheckoutDatas.VoucherDiscount.ToString("F2"),
                VoucherText = "0",
                WipePrice = CheckoutDatas.WipeDiscount.ToString()
            };
            // Built only when MemInfo exists. In that case MerchantInfo and MemLevelInfo are
            // dereferenced too, so they must accompany a member. Desc is produced by string.Format
            // and is never empty, which makes the member branch in LoadHistoryCheckoutData apply
            // whenever Member is set.
            RespondCheckOutDTOViewModel.Member = MemInfo == null ? null : new RetDTOViewModel()
                {
                    Account = MemInfo.Account_amount.ToString(),
                    Desc = string.Format("{0}，{1}，余额{2}，优惠{3}", MemInfo.Mobile, MemInfo.Name, MemInfo.Account_amount,
                                         CheckoutDatas.MemberTotalDiscount),
                    HasMemberPsd = MerchantInfo.Open_member_password == 1,
                    Id = MemInfo.Id.ToString(),
                    Level = MemLevelInfo.Name,
                    Mobile = MemInfo.Mobile,
                    Name = MemInfo.Name,
                    Password = MemInfo.Password,
                    Point = MemInfo.Total_point.ToString(),
                    Sid = MemInfo.Sid
                };

        }

        /// <summary>
        /// 加载历史
        /// </summary>
        private void LoadHistoryCheckoutData()
        {

            // Takeout and Snack compute the discounts locally. Hall, and any other type, takes the
            // server path.
            if (_industryType == IndustryType.Takeout || _industryType == IndustryType.Snack)
            {
                LoadHistoryCheckoutData_New();
            }
            else
            {
                // is_debts_clear is 1 only on the first load after isRefundFirstInit was set. For
                // example, seat 3 and order 120 give seat_id=3&order_id=120&is_debts_clear=1.
                string strJson = string.Format("seat_id={0}&order_id={1}&is_debts_clear={2}", _seatId, _orderid,(isRefundFirstInit?1:0));

                // Reset after the query is built, so that reloads send 0.
                isRefundFirstInit = false;

                // The request is synchronous, so the calling thread waits until the reply arrives.
                var jsonResult = HttpBaseHelper.Instance.GetRequestJObjectSync(_pageInitUrl, strJson);

                RespondCheckOutDTO respond;
                string info;
                // A failed check or a null DTO shows info and returns before any display state
                // below is touched.
                if (!SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(jsonResult, out respond, out info) || respond == null)
                {
                    HttpBaseHelper.Instance.ShowMessage(info, "结账提示");
                    return;
                }
                // Emptied here and filled again only if the recharge-activity step finds a
                // positive recharge price.
                RechargeDiscountInfo = "";
                // The order id from the reply replaces _orderid, so later requests use the id the
                // server returned.
                _orderid = respond.OrderId;
                DtoAndViewModelMapper.MapDTOToViewModel(RespondCheckOutDTOViewModel, respond);
            }
            // The local path can leave this null when it has never built a result.
            if(RespondCheckOutDTOViewModel == null)
                return;
            // Every text is reset to "未使用" and both flags to "F" before recomputing, so texts from
            // a previous load do not linger. "T" marks a voucher (strUserVoice) or a cash coupon
            // (strUseCoupon) as in use.
            MemberInfo = YouHuiQuanInfo = PriviageInfo = "未使用";
            strUserVoice = strUseCoupon = "F";
            if (RespondCheckOutDTOViewModel.PrivilegeBeans!=null&&!string.IsNullOrEmpty(RespondCheckOutDTOViewModel.PrivilegeBeans.Desc))//贵宾优惠
            {
                // For example, Desc "VIP", Discount 9 and PrivilegePrice "12" give "VIP(9折),优惠12".
                PriviageInfo = string.Format("{0}({1}折),优惠{2}", RespondCheckOutDTOViewModel.PrivilegeBeans.Desc, RespondCheckOutDTOViewModel.PrivilegeBeans.Discount, RespondCheckOutDTOViewModel.Discount.PrivilegePrice);                
            }
            string strYou = string.Empty;
            if (RespondCheckOutDTOViewModel.Coupon!=null && !string.IsNullOrEmpty(RespondCheckOutDTOViewModel.Coupon.Name))//优惠券
            {
                // Shows the voucher name and its deduction. On the local path that deduction is
                // formatted with two decimals.
                strYou = string.Format("{0},优惠{1}", RespondCheckOutDTOViewModel.Coupon.Name,RespondCheckOutDTOViewModel.Discount.VoucherDiscount);
                strUserVoice = "T";
            }
            string strCashCoupon = string.Empty;
            // Only named coupons count. For example, coupons A×2 and B×1 give " A(2张) B(1张)".
            foreach (CashCouponDTOViewModel cashCoupon in RespondCheckOutDTOViewModel.CashCoupons.Where(cashCoupon => !string.IsNullOrEmpty(cashCoupon.Name)))
            {
                strCashCoupon += string.Format(" {0}({1}张)", cashCoupon.Name, cashCoupon.Number);
                strUseCoupon = "T";
            }
            if (strUseCoupon == "T")
            {
                // The total deduction is added once, after all the names, giving for example "
                // A(2张) B(1张),抵扣20".
                strCashCoupon += ",抵扣" + RespondCheckOutDTOViewModel.Discount.CashCoupon;
            }
            if (strUserVoice == "T" || strUseCoupon == "T")
            {
                // When both kinds are in use, the voucher text goes on its own line above the
                // cash-coupon text; otherwise only the part in use appears.
                YouHuiQuanInfo = string.Format("{0}{1}", (strUserVoice == "T" ? strYou + "\r\n" : string.Empty), (strUseCoupon == "T" ? strCashCoupon : string.Empty));
            }

            //积分兑现
            ShowPointToCash = Visibility.Collapsed;
            // Point-to-cash starts hidden, empty and unchecked; only the member branch below can
            // turn it on.
            PointToCashCouponInfo = "";
            IsUsePointToCash = false;

            // A member counts as present only when Desc is non-empty.
            if (RespondCheckOutDTOViewModel.Member != null && !string.IsNullOrEmpty(RespondCheckOutDTOViewModel.Member.Desc))
            {
                // The option shows only when the point rule exists and is switched on. It is
                // checked only if the current discount already spent points (usePointNum > 0).
                if (pointCashRuleModel != null && pointCashRuleModel.OnOff)
                {
                    ShowPointToCash = Visibility.Visible;
                    if (RespondCheckOutDTOViewModel.Discount != null &&
                        RespondCheckOutDTOViewModel.Discount.usePointNum > 0)
                    {
                        IsUsePointToCash = true;
                        PointToCashCouponInfo = string.Format("|积分抵现{0}",RespondCheckOutDTOViewModel.Discount.pointDiscount);
                    }
                }

                // The MemberAccount part and its trailing comma are left out when MemberAccount is
                // empty. For example, name N, account 138, level Gold and discount 5 give
                // "N,138,Gold,优惠5". Discount is dereferenced here without a null check.
                MemberInfo = string.Format("{0},{1}{2},优惠{3}",
                                           RespondCheckOutDTOViewModel.Member.Name,
                                           string.IsNullOrEmpty(MemberAccount) ? string.Empty : MemberAccount + ",",
                                           RespondCheckOutDTOViewModel.Member.Level,
                                           RespondCheckOutDTOViewModel.Discount.MemberDiscount);
                // Keeps the member id for later member actions in this view model.
                MemberId = RespondCheckOutDTOViewModel.Member.Id;
            }
            else
            {
                // With no member, the label only announces that an activity exists and gets the
                // narrower width.
                RechargeActivityInfo = "有充值满减活动";
                ActivityLabelWidth = 170;
            }
            #region 如果已经参与了充值满减活动
            // Applies only when the shop has a recharge activity and the discount carries a
            // recharge price.
            if (_existRechargeActivity && RespondCheckOutDTOViewModel != null && RespondCheckOutDTOViewModel.Discount != null && RespondCheckOutDTOViewModel.Discount.ActivityRechargePrice != null)
            {
                decimal rechargePrice;
                // Participation means the text parses as a decimal above zero. "0", an empty
                // string or non-numeric text goes to the else branch.
                if (decimal.TryParse(RespondCheckOutDTOViewModel.Discount.ActivityRechargePrice, out rechargePrice) && rechargePrice > 0)
                {
                    #region 参与了充值满减活动
                    // Once the activity applies, the recharge and cancel-member buttons are
                    // hidden, an applied voucher or privilege is cancelled through its command,
                    // other buttons are disabled, and point-to-cash is turned off and locked.
                    ShowGoRecharge = Visibility.Collapsed;
                    ShowRecharge = Visibility.Collapsed;
                    CancelMemberButtonVisible = Visibility.Collapsed;
                    RechargeActivityInfo = "已参与充值满减活动";//充值满动态文本
                    ActivityLabelWidth = 200;
                    // The commands run only when the texts show something other than "未使用", that
                    // is, when something is actually applied.
                    if (!string.IsNullOrEmpty(YouHuiQuanInfo) && YouHuiQuanInfo != "未使用")
                        CancelYouHuiQuanCommand.Execute(null);//取消优惠券
                    if (!string.IsNullOrEmpty(PriviageInfo) && PriviageInfo != "未使用")
                        CancelPrivilegeCommand.Execute(null);//取消贵宾优惠
                    SomeButtonsEnable = false;
                    IsUsePointToCash = false;//取消会员积分抵现
                    IsPointToCashEnable = false;//不可编辑是否使用会员积分
                    RechargeDiscountInfo = string.Format("满减优惠{0}", RespondCheckOutDTOViewModel.Discount.RechargeDiscount);
                    #endregion
                }
                else
                {
                    // Not joined: the label and width return to their defaults. The recharge and
                    // cancel-member buttons reappear only for a present member, and the buttons
                    // are enabled again.
                    RechargeActivityInfo = "有充值满减活动";//没参与导致的数据不可用
                    RechargeDiscountInfo = "";
                    ActivityLabelWidth = 170;
                    if (RespondCheckOutDTOViewModel.Member != null && !string.IsNullOrEmpty(RespondCheckOutDTOViewModel.Member.Desc))
                    {
                        CancelMemberButtonVisible = Visibility.Visible;
                        ShowGoRecharge = Visibility.Visible;
                        ShowRecharge = Visibility.Visible;
                    }
                    SomeButtonsEnable = true;
                }
            }
            #endregion
            // Runs only after every text is set, and reads Discount.FinalPrice to decide whether
            // anything is left to pay.
            UpdatePrice();

            //如果金额满足，向窗体发送事件，使其关闭并继续进行结账界面的显示
            if (FinalPrice == 0)
            {
                // When nothing is left to pay, this runs synchronously on the UI thread at Send
                // priority. It closes WePayView if it exists, otherwise CouponWin, and in either
                // case publishes ShowFullScreenCheckOutView. If neither window exists, nothing
                // happens.
                Dispatcher.Invoke(DispatcherPriority.Send, new Action(() =>
                {
                    if (WePayView != null)
                    {
                        WePayView.CloseWindow();
                        //同时原来的结账界面出现
                        _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowFullScreenCheckOutView"));

                    }
                    else if (CouponWin != null)
                    {
                        CouponWin.Shutdown();
                        _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowFullScreenCheckOutView"));
                    }
                }));
            }

        }

        #endregion

        #region 初始化结账页面

        /// <summary>
        /// 初始化页面
        /// </summary>
        private void InitInterface()
        {
            // Each listed type sets the same group of URL fields, the visibility of the desk and
            // pre-check controls, the title and _wxPayFlag. Any other type leaves them all
            // unchanged, including _pageInitUrl, which the server load path reads.
            switch (_industryType)
            {
                // Hall combines URLs built from UrlBasePath with ready-made UrlPathInfo entries,
                // and it is the only type that shows the clear-desk, pre-check and Ious controls.
                case IndustryType.Hall:
                    _getOrderInfoUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "ScreenCheckout/getOrderInfo");
                    _pageInitUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "ScreenCheckout/init");
                    _checkoutUrl = UrlPathInfo.Instance.ScreenCheckoutOnCheckoutClick;
                    _privilegeUrl = UrlPathInfo.Instance.ScreenCheckoutPrivilege;
                    _privilegePreviewUrl = UrlPathInfo.Instance.ScreenCheckoutOnUsePrivilegeClick;
                    _cancelMemberUrl = UrlPathInfo.Instance.ScreenCheckoutOnCancelMemberClick;
                    _cancelVoucherUrl = UrlPathInfo.Instance.ScreenCheckoutOnCancelVoucherClick;
                    _searchMemberUrl = UrlPathInfo.Instance.ScreenCheckoutOnSearchMemberClick;
                    _searchVoucherUrl = UrlPathInfo.Instance.ScreenCheckoutOnSearchVoucherClick;
                    _otherCheckoutUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "ScreenCheckout/onUseOtherDiscountClick");
                    _usePointToCashUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "ScreenCheckout/usePointClick");
                    ClearDeskVisible = Visibility.Visible;
                    PreCheckVisible = IousVisible = Visibility.Visible;
                    Title = EatingName + " 结账";
                    _wxPayFlag = "client_scan_seat";
                    break;
                case IndustryType.Takeout:
                    _getOrderInfoUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "ScreenTakeawayCheckout/getOrderInfo");
                    _pageInitUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "ScreenTakeawayCheckout/init");
                    _checkoutUrl = UrlPathInfo.Instance.ScreenTakeawayCheckoutOnCheckoutClick;
                    _privilegeUrl = UrlPathInfo.Instance.ScreenTakeawayCheckoutPrivilege;
                    _privilegePreviewUrl = UrlPathInfo.Instance.ScreenTakeawayCheckoutOnUsePrivilegeClick;
                    _cancelMemberUrl = UrlPathInfo.Instance.ScreenTakeawayCheckoutOnCancelMemberClick;
                    _cancelVoucherUrl = UrlPathInfo.Instance.ScreenTakeawayCheckoutOnCancelVoucherClick;
                    _searchMemberUrl = UrlPathInfo.Instance.ScreenTakeawayCheckoutOnSearchMemberClick;
                    _searchVoucherUrl = UrlPathInfo.Instance.ScreenTakeawayCheckoutOnSearchVoucherClick;
                    _otherCheckoutUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "ScreenTakeawayCheckout/onUseOtherDiscountClick");
                    _usePointToCashUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "ScreenTakeawayCheckout/usePointClick");
                    ClearDeskVisible = Visibility.Collapsed;
                    PreCheckVisible = IousVisible = Visibility.Collapsed;
                    Title = "外卖结账";
                    _wxPayFlag = "client_scan_takeaway";
                    break;
                // Snack builds every URL from UrlBasePath instead of taking ready-made UrlPathInfo
                // entries.
                case IndustryType.Snack:
                    _getOrderInfoUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "KcCheckout/getOrderInfo");
                    _pageInitUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "KcCheckout/init");
                    _checkoutUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "KcCheckout/onCheckoutClick");
                    _privilegeUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "KcCheckout/privilege");
                    _privilegePreviewUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "KcCheckout/onUsePrivilegeClick");
                    _cancelMemberUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "KcCheckout/onCancelMemberClick");
                    _cancelVoucherUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "KcCheckout/onCancelVoucherClick");
                    _searchMemberUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "KcCheckout/onSearchMemberClick ");
                    _searchVoucherUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "KcCheckout/onSearchVoucherClick");
                    _otherCheckoutUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "ScreenCheckout/onUseOtherDiscountClick");
                    _usePointToCashUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "KcCheckout/usePointClick");
                    ClearDeskVisible = Visibility.Collapsed;
                    PreCheckVisible = IousVisible = Visibility.Collapsed;
                    Title = "快餐结账";
                    _wxPayFlag = "client_scan_snack";
                    break;
            }

        }
        #endregion

        #region 更新相关

        /// <summary>
        /// 更新价格
        /// </summary>
        private void UpdatePrice()
        {
            // Null invoice and wipe prices become "0", so later readers always get a numeric
            // string. A null FinalPrice is treated as zero.
            RespondCheckOutDTOViewModel.Discount.InvoicePrice = RespondCheckOutDTOViewModel.Discount.InvoicePrice ?? "0";
            RespondCheckOutDTOViewModel.Discount.WipePrice = RespondCheckOutDTOViewModel.Discount.WipePrice ?? "0";
            FinalPrice = ToDouble(RespondCheckOutDTOViewModel.Discount.FinalPrice ?? "0");
            // The cash entry uses Id -1 and an empty KeyValue, which sets it apart from the
            // merchant pay types.
            var cashType = new PayTypeDTOViewModel
                {
                    Id = -1,
                    Name = "现金",
                    KeyValue = ""
                };

            // Checked only for a member with an id and a non-empty MemberAccount. For example, a
            // balance of "50" against a FinalPrice of 68.5 shows the warning. Otherwise
            // ShowShortOfBalance keeps its previous value. double.Parse throws on non-numeric
            // text.
            if (RespondCheckOutDTOViewModel.Member != null && !string.IsNullOrEmpty(RespondCheckOutDTOViewModel.Member.Id) && !string.IsNullOrEmpty(MemberAccount))
            {
                ShowShortOfBalance =
                    (double.Parse(MemberAccount) < FinalPrice) ? Visibility.Visible : Visibility.Collapsed;//如果余额小于实收金额，则显示余额不足
            }

            // Cash goes at the front of the list on each call.
            RespondCheckOutDTOViewModel.PayTypes.Insert(0, cashType);

            // CustomPayTypes gets its own list, so adding to or removing from PayTypes later does
            // not change it.
            CustomPayTypes = new List<PayTypeDTOViewModel>(RespondCheckOutDTOViewModel.PayTypes);

            if (RespondCheckOutDTOViewModel.PrivilegeBeans != null && !string.IsNullOrEmpty(RespondCheckOutDTOViewModel.PrivilegeBeans.Desc))//贵宾优惠
            {
                // Rx ToAsync starts the action immediately on a background scheduler when invoked.
                // The result is not awaited, so GetPrivilegeList runs alongside the rest of this
                // method.
                Observable.ToAsync(GetPrivilegeList)();

            }
            // The wipe change is calculated before the second-screen refresh, in order, on a
            // background thread. Control returns at once, so IsCheckoutEnabled becomes true before
            // either step finishes.
            Observable.ToAsync(() =>
            {
                CalculateWipeChange(FinalPrice);
                UpdateSecondScreenOrder();
            })();
            IsCheckoutEnabled = true;
        }


        /// <summary>
        /// 更新二维屏界面信息
        /// 
        /// isClosePage=true表示通知二维码关闭主界面，第二个屏应显示其它信息
        ///            =false表示通知二维码更新主界面信息
        /// </summary>
        /// <param name="isClosePage"></param>
        private void UpdateSecondScreenOrder(bool isClosePage = false)
        {
            //确定是否存在2个屏
            if (System.Windows.Forms.Screen.AllScreens.Length < 2)
                return;

            //发送指令
            if (!isClosePage)
            {
                // With two or more screens, the update case sends FlushOrderList carrying the
                // current FinalPrice and CheckoutInitModel.
                var evtAggregator = _eventAggregator.GetEvent<WpfClientMessageEvent>();
                var messageEventArg = new WpfClientMessageEventArg("FlushOrderList");
                messageEventArg.MessageData.FinalPrice = FinalPrice;
                messageEventArg.MessageData.CheckoutInitModel = CheckoutInitModel;
                evtAggregator.Publish(messageEventArg);
            }
            else
            {
                // The close case sends the same message name with MessageData set to null, so
                // receivers can only tell the two cases apart by the null data.
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(
                    new WpfClientMessageEventArg("FlushOrderList") { MessageData = null }
                    );
            }
        }

        /// <summary>
        /// 更新二维屏的信息
        /// </summary>
        private void UpdateScreenMoney()
        {
            //确定是否存在2个屏
            if (System.Windows.Forms.Screen.AllScreens.Length < 2)
                return;

            //发送指令
            var evtAggregator = _eventAggregator.GetEvent<WpfClientMessageEvent>();
            // With two or more screens, FlushMoney carries the whole RespondCheckOutDTOViewModel,
            // so the second screen gets every discount field.
            var messageEventArg = new WpfClientMessageEventArg("FlushMoney");
            messageEventArg.MessageData.data = RespondCheckOutDTOViewModel;
            evtAggregator.Publish(messageEventArg);
        }

        #endregion

    }

}
