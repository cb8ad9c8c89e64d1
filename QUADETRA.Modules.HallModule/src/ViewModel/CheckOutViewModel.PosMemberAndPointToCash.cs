/*
 * Runs the checkout screen's member, voucher, point-to-cash and POS card flows, and posts the
 * order once a payment clears. Most server calls run on a background scheduler through
 * Observable.Start, and IsMemberSearching or BlackOpacityVisible stays raised until that work
 * ends. Member lookups store RespondSearchMemberDTOViewModel, and GetPointToCashDesc then reads it
 * with the rule that GetPointCashRule loaded and the latest checkout discount. The point-to-cash
 * toggle makes a request under lock_obj. A POS approval prints receipts and then calls
 * CheckOutSumbitCommandAction, which submits the order or a refund depending on _isRefund.
 */
using DtoMapDtoModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using WpfClient.Modules.CommonWindow.ViewModel;
using LorveZo.DataTransportObject.Coupon;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Hall.Order;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;
using MiviDor.POS;
using MiviDor.Printer;

namespace WpfClient.Modules.HallModule.ViewModel
{
    public sealed partial class CheckOutViewModel : ScViewModelBase, IDisposable
    {
        public void ClearZero(object objNum)
        {

            // The requested wipe amount may not exceed the payable price plus any wipe already in
            // the last checkout discount. For example, with FinalPrice 95.5 and an existing wipe
            // of 0.5, an input of 100 is capped at 96 before GetWipeDiscount applies it.
            double newWipePrice = ToDouble(objNum.ToString());
            double activityRechargeDiscount = 0;
            if (RespondCheckOutDTOViewModel != null && RespondCheckOutDTOViewModel.Discount != null)
            {
                activityRechargeDiscount = ToDouble(RespondCheckOutDTOViewModel.Discount.WipePrice);
            }
            if (newWipePrice > FinalPrice + activityRechargeDiscount)
            {
                newWipePrice = FinalPrice + activityRechargeDiscount;
            }

            // InvariantCulture keeps a '.' decimal separator in the text sent on, whatever the
            // machine's locale.
            GetWipeDiscount(newWipePrice.ToString(CultureInfo.InvariantCulture));
        }

        public void SearchMember(bool directCheckout = true, Action callback = null)
        {
            // An empty search box does nothing, so no lookup is sent and the checkout data is not
            // refreshed.
            if (string.IsNullOrEmpty(SearchText))
                return;
            if (Cameraflag.Equals(CouponType.Member))
            {
                // GetMemberData returns at once and finishes in the background, so the refresh at
                // the end of this method can run before the member result arrives.
                GetMemberData(SearchText, true, directCheckout,callback);
            }
            else if (Cameraflag.Equals(CouponType.Coupon))
            {
                // The voucher path refreshes checkout data itself once the voucher resolves, so it
                // returns here rather than reaching the refresh below.
                GetYouHuiQuanData(SearchText);
                return;
            }

            // Member searches and any other Cameraflag value both end by reloading the checkout
            // totals.
            GetCheckoutDataAsync("", false);
        }

        #region select privilege

        private void RefalshZhe()
        {
            var resultModel = new RespondScreenCheckoutOnUsePrivilegeDTO();
            string message;
            bool result;
            // Sends the current privilege selection to the preview endpoint. On failure it returns
            // early, so FinalPrice and the privilege label keep their old values.
            var respondOnUsePrivilege = ExcuteExtenssion.Excute<RequestScreenCheckoutOnUsePrivilegeDTO, RespondScreenCheckoutOnUsePrivilegeDTO, RespondScreenCheckoutOnUsePrivilegeDTOViewModel>
                (requestScreenCheckoutOnUsePrivilegeDTO, requestScreenCheckoutOnUsePrivilegeDTO, resultModel, _privilegePreviewUrl, out result, out message);
            if (!result) return;
            FinalPrice = ToDouble(respondOnUsePrivilege.Discount.FinalPrice);
            PriviageInfo = "";
            // Joins the names of the selected privileges with commas. The trailing comma is then
            // trimmed, and when nothing is selected a fixed placeholder label is shown.
            RespondPrivilegeDTO.Privileges.ToList().ForEach(x =>
            {
                if (x.IsSelected)
                {
                    PriviageInfo += x.Name + ",";
                }
            });
            PriviageInfo = PriviageInfo.TrimEnd(',');
            if (PriviageInfo == "")
            {
                PriviageInfo = "未使用";
            }
            GetCheckoutDataAsync("", false);
            CloseRegionView();
        }

       


        #endregion


        #region pos

        private void PosCheckout(string type)
        {
            // IsPosExist treats an unknown POS state as present, so this check stops only a
            // terminal already known to be missing.
            if (false == IsPosExist())
            {
                HttpBaseHelper.Instance.ShowMessage("Pos机连接异常！", "提示");
                return;
            }
            if (IsOnline() == false)//判断是否联网
                return;
            Message = "正在使用POS结账，请稍等...";
            BlackOpacityVisible = Visibility.Visible;
            // The card terminal exchange runs off the calling thread. Until a result handler
            // clears it, BlackOpacityVisible keeps the screen covered.
            Observable.Start(() =>
            {

                try
                {
                    var amount = type.Equals("bank") ? FinalPrice : Convert.ToDouble(UniteBank);
                    if (SystemValue.PosType.Equals("1"))
                    {
                        // For PosType "1" the EMV call returns a success flag directly, and an
                        // approval submits the order at once without printing receipts. A decline
                        // only lifts the overlay.
                        if (EmvPosConsume.Value(amount.ToString("F2"))) CheckOutSumbitCommandAction(type);
                        else
                        {
                            BlackOpacityVisible = Visibility.Collapsed;
                            Message = string.Empty;
                        }
                    }
                    else
                    {
                        // Other terminal types use a PosHandle on the configured port. Its
                        // approval or decline arrives through dealResultHandler, and a
                        // communication error arrives through ErrorHandleAction.
                        _posHandle = new PosHandle(ConfigManager.Instance.Config.HardwarePort.PosPort, SystemValue.MerchantNumber, SystemValue.PosNumber);
                        _posHandle.dealResultHandler += (bool result, string msg) =>
                        {
                            DealPosResult(result, msg, type);
                        };
                        _posHandle.ErrorHandleAction = PosCheckoutFailed;
                        // The first order's code is passed as the terminal's order number.
                        // CheckoutOrderModel must therefore hold at least one order, or the index
                        // throws into the catch.
                        _posHandle.OrderNum = CheckoutInitModel.CheckoutOrderModel[0].OrderCode;
                        // Records whether the terminal answered, so the next PosCheckout can
                        // refuse early through IsPosExist.
                        SystemValue.IsPosExist = _posHandle.IsPosExist;
                        if (SystemValue.IsPosExist == false)
                        {
                            DealPosResult(false, "Pos机连接异常！", type);
                            return;
                        }
                        _posHandle.PosConsume(amount.ToString("F2"));
                    }
                }
                catch
                {
                    PosCheckoutFailed();
                }
            });
        }
        /// <summary>
        /// Shared failure path for exceptions and terminal errors. It lifts the overlay, disposes
        /// the view model's resources and shows a generic failure message.
        /// </summary>
        private void PosCheckoutFailed()
        {
            BlackOpacityVisible = Visibility.Collapsed;
            Message = string.Empty;
            Dispose();
            HttpBaseHelper.Instance.ShowMessage("POS结账失败", "");
        }

        /// <summary>
        /// 处理pos结果
        /// </summary>
        private void DealPosResult(bool result, string msg, string type)
        {
            // The overlay is lifted before branching, so both outcomes return the screen to the
            // user.
            BlackOpacityVisible = Visibility.Collapsed;
            Message = string.Empty;

            if (result == false)
            {
                BlackOpacityVisible = Visibility.Collapsed;
                Message = string.Empty;
                // A declined or failed card payment disposes resources just as PosCheckoutFailed
                // does, and it shows the terminal's own message.
                Dispose();
                HttpBaseHelper.Instance.ShowMessage(msg, "提示");
            }
            else
            {
                // Printing comes before submission. A print exception here is logged so it does
                // not stop the submission of an order that has already been paid by card.
                try
                {
                    PrintPosReceipt(msg);
                }
                catch (Exception ex)
                {
                    SysLogsManager.Instance.AddLogs(ex);
                }
                CheckOutSumbitCommandAction(type);
            }
        }

        /// <summary>
        /// 打印Pos打印数据
        /// </summary>
        /// <param name="printContent"></param>
        private void PrintPosReceipt(string printContent)
        {
            // Prints two copies of the terminal slip. The #name# marker is replaced with a
            // different holder label on each copy, and the first copy is the merchant's.
            for (var i = 0; i < 2; i++)
            {
                if (i == 0)
                {
                    TaskDTO insct = new TaskDTO() { Content = printContent.Replace("#name#", "商户"), PrintType = 1 };
                    // Each copy opens and disposes its own PrintDriveService, so the driver is
                    // released between the two prints.
                    using (PrintDriveService pds = new PrintDriveService(0))
                    {
                        pds.PrintByDriver(insct);
                    }
                }
                else
                {
                    TaskDTO insct = new TaskDTO() { Content = printContent.Replace("#name#", "持卡人"), PrintType = 1 };
                    using (PrintDriveService pds = new PrintDriveService(0))
                    {
                        pds.PrintByDriver(insct);
                    }
                }
            }
        }

        private bool IsPosExist()
        {
            // Null means the terminal has not been probed yet. That counts as available, so the
            // first payment attempt can go ahead and probe it.
            if (SystemValue.IsPosExist == null) return true;
            return SystemValue.IsPosExist != null && (SystemValue.IsPosExist.Value);
        }

        #endregion

        #region    get member data

        private void GetMemberData(string memberid, bool showError = true, bool directCheckout = true, Action callback = null)
        {
            // Cleared only in the Subscribe callback, after the background lookup finishes. The
            // optional callback runs there as well.
            IsMemberSearching = true;
            Observable.Start(() =>
            {
                requestSearchMemberDTO = new RequestSearchMemberDTO { KeyWord = memberid, OrderId = _orderid, SeatId = _seatId };
                var resultModel = new RespondSearchMemberDTO();
                var message = String.Empty;
                // When no member-search URL has been set, this falls back to the takeaway checkout
                // endpoint.
                if (string.IsNullOrEmpty(_searchMemberUrl))
                {
                    _searchMemberUrl = UrlPathInfo.Instance.ScreenTakeawayCheckoutOnSearchMemberClick;
                }
                bool result;
                var errorMsg = "";
                RespondSearchMemberDTOViewModel = ExcuteExtenssion.Excute<RequestSearchMemberDTO, RespondSearchMemberDTO,
                    RespondSearchMemberDTOViewModel>(requestSearchMemberDTO, requestSearchMemberDTO, resultModel,
                        _searchMemberUrl, out result, out errorMsg, out message);
                // Any failed call or error text hides the recharge and point-to-cash panels, so
                // nothing from a previous member stays usable.
                if (!result || !String.IsNullOrEmpty(errorMsg))
                {
                    ShowRecharge = Visibility.Collapsed;
                    ShowPointToCash = Visibility.Collapsed;
                    // A permission error opens an authorised-login window. The directCheckout
                    // choice is saved in tmpDirectCheckout so that ReflashMemberSearch can repeat
                    // the same request after login.
                    if (errorMsg == "没有权限")
                    {
                        MemberLoginViewModel = new UserLoginViewModel()
                        {
                            EatingName = "权限账号登录",
                            Alias = message
                        };
                        tmpDirectCheckout = directCheckout;
                        MemberLoginViewModel.Evt_Refresh += ReflashMemberSearch;
                        MemberLoginViewModel.IsShowCreatOrderWindow = true;
                    }
                    else if (showError)
                    {
                        HttpBaseHelper.Instance.ShowMessage(errorMsg, "提示");
                    }
                }
                else if (string.IsNullOrEmpty(RespondSearchMemberDTOViewModel.Ret.Level))
                {
                    HttpBaseHelper.Instance.ShowMessage("没有找到会员等级信息", "提示");
                    RespondSearchMemberDTOViewModel = new RespondSearchMemberDTOViewModel();
                    CancelMemberCommand.Execute(null);
                }
                else
                {
                    IsPopupMemberOpen = false;
                    MVisible = Visibility.Visible;
                    MemberAccount = String.Empty;
                    // For a member with a password, the password field is shown and focused in the
                    // coupon window when one is open.
                    if (RespondSearchMemberDTOViewModel.Ret.HasMemberPsd)
                    {
                        PsdVisible = Visibility.Visible;
                        if (CouponWin != null)
                        {
                            CouponWin.SetPasswordFocus();
                        }
                    }
                    ShowRecharge = Visibility.Visible;
                    // Recomputes the point-to-cash hint for this member's points against the
                    // loaded rule.
                    GetPointToCashDesc();

                    // For a snack-card user in snack-card checkout, the member's account is
                    // searched next by member Id.
                    if (SystemValue.IsSnackUser && isSnackCardCheckout)
                    {
                        //如果是小食卡并且是第一次搜索但是第一次搜索是请求小食卡接口
                        SearchMemberAccount(RespondSearchMemberDTOViewModel.Ret.Id, directCheckout, false, false);
                    }
                }
            }).Subscribe(prop =>
            {
                IsMemberSearching = false;
                if (callback != null)
                {
                    callback();
                }
            });


        }
        #endregion

        #region refactor

        /// <summary>
        /// 积分抵现方法
        /// </summary>
        private void GetPointCashRule()
        {
            try
            {
                // Loads the point-to-cash rule synchronously. Every failure path (bad result,
                // unparsable body or exception) clears the rule, hides the panel and turns usage
                // off, so GetPointToCashDesc then shows nothing.
                var addr = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "ScreenMain/getPointCashSettintg");
                JObject jsonObject = HttpBaseHelper.Instance.GetRequestJObjectSync(addr, "", 0);
                if ((bool)jsonObject["result"])
                {
                    var model = SingleJsonConvertHelper.Instance.ConvertToJson<PointCashRuleMsg>(jsonObject.ToString());
                    if (model == null)
                    {
                        ShowPointToCash = Visibility.Collapsed;
                        _pointCashRuleModel = null;
                        IsUsePointToCash = false;
                        SysLogsManager.Instance.AddLogs(string.Format("获取积分抵现规则失败:{0}", jsonObject.ToString()));
                        return;
                    }
                    _pointCashRuleModel = model.Data;
                    // In the format, {0} is a line break, {1} the minimum order amount, {2} the
                    // value of one point and {3} the maximum share of the payable amount.
                    PointToCashRule = string.Format("1、订单金额大于{1}元（含）;{0}2、每1积分可以抵扣{2}元,最多可抵扣每笔订单应付金额的{3} %;", Environment.NewLine,
                         pointCashRuleModel.OrderMinAmount, pointCashRuleModel.PointCost, pointCashRuleModel.OrderMaxPre);
                }
                else
                {
                    _pointCashRuleModel = null;
                    ShowPointToCash = Visibility.Collapsed;
                    IsUsePointToCash = false;
                    SysLogsManager.Instance.AddLogs(string.Format("获取积分抵现失败:{0}", jsonObject.ToString()));
                }
            }
            catch (Exception ex)
            {
                ShowPointToCash = Visibility.Collapsed;
                _pointCashRuleModel = null;
                IsUsePointToCash = false;
                SysLogsManager.Instance.AddLogs(ex);
            }
        }

        /// <summary>
        /// Builds the hint that shows how many points this order can use and what they are worth.
        /// fuckPrice is the base price to work from. Zero means it is read from the member search's
        /// discount FinalPrice.
        /// </summary>
        private void GetPointToCashDesc(decimal fuckPrice=0)
        {
            try
            {
                // With no rule loaded or the rule switched off, the feature is hidden and
                // disabled.
                if (pointCashRuleModel == null || !pointCashRuleModel.OnOff)
                {
                    IsPointToCashEnable = false;
                    IsUsePointToCash = false;
                    ShowPointToCash = Visibility.Collapsed;
                    return;
                }
                ShowPointToCash = Visibility.Visible;
                IsPointToCashEnable = true;
                var pointCount = 0;
                if (RespondSearchMemberDTOViewModel != null && RespondSearchMemberDTOViewModel.Ret != null)
                {
                    // Points that do not parse count as 0, which disables the feature with a "no
                    // points" title. With no member loaded the check is skipped and pointCount
                    // stays 0.
                    int.TryParse(RespondSearchMemberDTOViewModel.Ret.Point, out pointCount);
                    if (pointCount <= 0)
                    {
                        IsPointToCashEnable = false;
                        IsUsePointToCash = false;
                        PointToCashTitle = "（暂无可用积分）";
                        return;
                    }
                }
                if (RespondCheckOutDTOViewModel != null && RespondCheckOutDTOViewModel.Discount != null && !String.IsNullOrEmpty(RespondCheckOutDTOViewModel.Discount.ActivityRechargePrice))
                {
                    decimal activityRechargeDiscount;
                    var canConvert = decimal.TryParse(RespondCheckOutDTOViewModel.Discount.ActivityRechargePrice,
                        out activityRechargeDiscount);
                    // A recharge discount already on the order rules out points. The TryParse
                    // result is not used, and unparsable text gives 0, which does not block.
                    if (activityRechargeDiscount > 0)
                    {
                        IsPointToCashEnable = false;
                        IsUsePointToCash = false;
                        PointToCashTitle = "已使用充值满减活动,无法再使用积分抵现";
                        return;
                    }
                }
                double totalAmount = 0;
                double.TryParse(CheckoutInitModel.TotalAmount, out totalAmount);
                // Orders below the minimum keep the panel visible but disabled. IsUsePointToCash
                // is left as it is on this branch.
                if (totalAmount < pointCashRuleModel.OrderMinAmount)
                {
                    IsPointToCashEnable = false;
                    PointToCashTitle = string.Format("（订单大于￥{0},才能使用积分抵扣）", pointCashRuleModel.OrderMinAmount);
                }
                else
                {                   
                    if(fuckPrice==0)
                    {
                        decimal.TryParse(RespondSearchMemberDTOViewModel.Discount.FinalPrice, out fuckPrice);
                    }

                    decimal c = default(decimal);
                    try
                    {
                        // Adds back the wipe amount. Parse throws on missing or bad text, and the
                        // empty catch then leaves the price unchanged.
                        c = decimal.Parse(RespondCheckOutDTOViewModel.Discount.WipePrice);
                        fuckPrice += c;
                    }
                    catch (Exception)
                    {
                    }
                    decimal d = default(decimal);
                    // Takes off the rounding amount. Unparsable text subtracts 0.
                    decimal.TryParse(RespondSearchMemberDTOViewModel.Discount.RoundPrice, out d);
                    fuckPrice -= d;

                    // OrderMaxPre is a percentage, and the result is truncated to whole cents. For
                    // example, 50 × 99.99 = 4999.5 becomes 4999 × 0.01 = 49.99.
                    decimal comparePrice = ((int)(pointCashRuleModel.OrderMaxPre * fuckPrice)) * 0.01M;

                    //计算能使用的积分数
                    decimal point = Math.Round(comparePrice/ pointCashRuleModel.PointCost, 2);
                    //使用的积分不能超过会员能使用的积分
                    if (point > pointCount)
                    {
                        point = pointCount;
                    }
                    //向上取整
                    point = Math.Ceiling(point);
                    //计算某些积分对应的抵用的钱
                    var disPointPrice = point * pointCashRuleModel.PointCost;
                    //抵用的钱还是需要小于等于能抵用的钱
                    if (disPointPrice > comparePrice)
                    {
                        disPointPrice = comparePrice;
                    }
                    PointToCashTitle = string.Format("（共{0}积分,本单最多用{1}积分,抵扣￥{2}）", pointCount, point, disPointPrice);
                }
            }
            catch (Exception exception)
            {
                SysLogsManager.Instance.AddLogs(exception);
            }
        }

        /// <summary>
        /// 使用积分抵现的命令响应方法
        /// </summary>
        private void UsePointToCashEvent()
        {
            // The toggle request runs in the background. Checkout totals are reloaded afterwards
            // only in snack-card checkout, and the busy flag is cleared last.
            IsMemberSearching = true;
            Observable.Start(() =>
            {
                UseOrCancelPointToCashAction();
            }).Subscribe(p =>
            {
                if (isSnackCardCheckout)
                {

                    GetCheckoutDataAsync("", false);
                }
                IsMemberSearching = false;
            });
        }

        private void CancelPointToCash()
        {
            // Only acts when points are in use. It switches the flag off first so the shared
            // action sends a cancel request.
            if (IsUsePointToCash)
            {
                IsUsePointToCash = false;
                UsePointToCashEvent();
            }
        }

        /// <summary>
        /// 使用或者取消积分抵现的方法
        /// </summary>
        private void UseOrCancelPointToCashAction()
        {
            // lock_obj serialises use and cancel requests, so quick repeated toggles reach the
            // server one at a time.
            lock (lock_obj)
            {
                try
                {
                    // The flag is read once, so the request and the error rollback both use the
                    // value as it stood when the request was sent, even if a later step changes
                    // IsUsePointToCash.
                    var isUsePointToCash = IsUsePointToCash;
                    // action=1 asks the server to apply points and action=0 to remove them.
                    var p = string.Format("order_id={0}&action={1}&seat_id={2}", _orderid, 1, _seatId);
                    if (!isUsePointToCash)
                    {
                        //取消积分抵现
                        p = string.Format("order_id={0}&action={1}&seat_id={2}", _orderid, 0, _seatId);
                    }
                    var jsonObject = HttpBaseHelper.Instance.GetRequestJObjectSync(_usePointToCashUrl, p, 0);
                    if (ConfigManager.Instance.Config.IsDebugMode)
                    {
                        SysLogsManager.Instance.AddLogs(jsonObject.ToString());
                    }
                    if ((bool)jsonObject["result"])
                    {
                        var fuckPrice = 0M;
                        var activityRechargeDiscount = 0M;
                        decimal.TryParse((jsonObject["data"]["discount"]["rechargeDiscount"]).ToString(), out activityRechargeDiscount);
                        // When the server reports a recharge discount, points are forced off
                        // whichever way the toggle was set. The warning appears only when points
                        // were enabled and requested.
                        if (activityRechargeDiscount > 0)
                        {
                            if (IsPointToCashEnable && IsUsePointToCash)
                            {
                                HttpBaseHelper.Instance.ShowMessage("已参与充值满减活动，无法使用积分抵现.", "");
                            }
                            IsUsePointToCash = false;
                            decimal.TryParse(
                                        (jsonObject["data"]["discount"]["fuckPrice"]).ToString(), out fuckPrice);
                            IsPointToCashEnable = false;
                            PointToCashTitle = "已使用充值满减活动,无法再使用积分抵现";
                        }
                        else if (isUsePointToCash)
                        {
                            // On success the title takes the points used and the amount deducted
                            // from the server response, not from local calculation.
                            if (RespondSearchMemberDTOViewModel != null)
                            {
                                PointToCashTitle =
                                    string.Format("（共{0}积分,本单最多用{1}积分,抵扣￥{2}）",
                                    RespondSearchMemberDTOViewModel.Ret.Point,
                                    jsonObject["data"]["discount"]["usePointNum"],
                                    jsonObject["data"]["discount"]["pointDiscount"]);
                            }
                        }
                        else
                        {
                            IsUsePointToCash = false;
                            decimal.TryParse(
                                    (jsonObject["data"]["discount"]["fuckPrice"]).ToString(),
                                    out fuckPrice);
                            // After a cancel, the local hint is recalculated from the server's
                            // fuckPrice.
                            GetPointToCashDesc(fuckPrice);
                        }
                    }
                    else
                    {
                        HttpBaseHelper.Instance.ShowMessage(
                                            string.Format("{0}操作失败:{1}！", isUsePointToCash ? "使用积分抵现" : "取消积分抵现"
                                           , jsonObject["msg"]), "");
                        // On a server refusal the toggle is put back to its state before the
                        // request, so the check box matches the order.
                        IsUsePointToCash = !isUsePointToCash;
                        SysLogsManager.Instance.AddLogs(string.Format("积分抵现返回失败：{0}", jsonObject.ToString()));
                    }
                }
                catch (Exception ex)
                {
                    SysLogsManager.Instance.AddLogs(ex);
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns the matches for a card number or mobile keyword. A false result gives an empty
        /// list. An exception is not caught here and reaches the caller.
        /// </summary>
        public List<string> GetMembersList(string number)
        {
            var addr = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "ScreenMember/searchListBySidOrMobile");
            JObject jsonObject = HttpBaseHelper.Instance.GetRequestJObjectSync(addr, "keyword=" + number, 0);
            if ((bool)jsonObject["result"])
            {
                return JsonConvert.DeserializeObject<List<string>>(jsonObject["data"].ToString());
            }
            return new List<string>();
        }

        /// <summary>
        /// Runs when the authorised login raises Evt_Refresh. It repeats the saved member request
        /// on the calling thread and applies the same success steps as GetMemberData.
        /// </summary>
        private void ReflashMemberSearch()
        {
            var resultModel = new RespondSearchMemberDTO();
            string message;
            bool result;
            string errorMsg = "";
            RespondSearchMemberDTOViewModel = ExcuteExtenssion.Excute<RequestSearchMemberDTO, RespondSearchMemberDTO, RespondSearchMemberDTOViewModel>
                 (requestSearchMemberDTO, requestSearchMemberDTO, resultModel, _searchMemberUrl, out result, out errorMsg, out message);
            if (!result || !string.IsNullOrEmpty(errorMsg))
            {
                HttpBaseHelper.Instance.ShowMessage(errorMsg, "提示");
            }
            else
            {
                IsPopupMemberOpen = false;
                MVisible = Visibility.Visible;
                MemberAccount = String.Empty;
                if (RespondSearchMemberDTOViewModel.Ret.HasMemberPsd)
                {
                    PsdVisible = Visibility.Visible;
                    if (CouponWin != null)
                    {
                        CouponWin.SetPasswordFocus();
                    }
                }
                ShowRecharge = Visibility.Visible;
                GetPointToCashDesc();

                if (SystemValue.IsSnackUser && isSnackCardCheckout)
                {
                    //如果是小食卡并且是第一次搜索但是第一次搜索是请求小食卡接口
                    SearchMemberAccount(RespondSearchMemberDTOViewModel.Ret.Id, tmpDirectCheckout, false, false);
                    // The saved directCheckout value is used once, then reset.
                    tmpDirectCheckout = false;
                }
            }
        }

        /// <summary>
        /// Resolves a voucher code to its member and loads that member, as long as the voucher
        /// passes the server check, the store setting and the rule limits. Each failure shows a
        /// message and stops.
        /// </summary>
        private void GetYouHuiQuanData(string yid)
        {
            IsMemberSearching = true;
            Observable.Start(() =>
            {
                var postData = new
                {
                    code = yid
                };
                var response = HttpBaseHelper.Instance.PostRequest(
                    UrlPathInfo.Instance.UrlBasePath +
                    "TicketBinding/getVoucherData/", postData, 0);
                var respond = SingleJsonConvertHelper.Instance.ConvertToJson<RespondEVoucher>(response);
                if (respond == null)
                {
                    HttpBaseHelper.Instance.ShowMessage("返回信息结构转化异常。" + response, "提示");
                    return;
                }

                if (!respond.result)
                {
                    HttpBaseHelper.Instance.ShowMessage(string.Format("代金券码错误!({0})", respond.Msg), "提示");
                    return;
                }
                if (respond.Ret == null)
                {
                    HttpBaseHelper.Instance.ShowMessage(string.Format("代金券信息异常!({0})", response), "提示");
                    return;
                }

                //是否可以不通过会员消费方式使用代金券
                if (!SystemValue.IsVoucher2Checkout)
                {
                    HttpBaseHelper.Instance.ShowMessage("未启用此方式结账，请使用会员消费进行结账", "提示");
                    return;
                }

                //订单量检查
                if (!CanUseVoucher(respond.Ret.Rule,
                    (from m in CheckoutInitModel.CheckoutOrderModel from n in m.ConsumeList where n.IsGift != 1 select n.ItemPrice * n.ItemCount).Sum()))
                {
                    return;
                }

                string number = "", level = "0", name = "";
                //名称
                if (!string.IsNullOrEmpty(respond.Ret.Real_name))
                {
                    name = respond.Ret.Real_name;
                }

                // The member account is taken from the first field that has a value, in the order
                // Sid, then Phone, then MemberId. Level stays "0" unless one is given.
                if (respond.Ret.HasMemberInfo)
                {
                    //会员账号
                    if (!string.IsNullOrEmpty(respond.Ret.Sid))
                    {
                        number = respond.Ret.Sid;
                    }
                    else if (!string.IsNullOrEmpty(respond.Ret.Phone))
                    {
                        number = respond.Ret.Phone;
                    }
                    else
                    {
                        number = respond.Ret.MemberId;
                    }

                    //会员等级
                    if (!string.IsNullOrEmpty(respond.Ret.Level))
                    {
                        level = respond.Ret.Level;
                    }
                }

                // A positive numeric Sid or Phone is searched as is. Otherwise MemberId is
                // searched wrapped in braces, so Id 123 becomes "{123}".
                SearchText = (ToInt32(respond.Ret.Sid) > 0 || ToInt64(respond.Ret.Phone) > 0) ? number : string.Format("{{{0}}}", respond.Ret.MemberId);

                // GetMemberData starts its own background lookup, so the checkout refresh below
                // runs without waiting for it.
                GetMemberData(SearchText);

                GetCheckoutDataAsync(string.Empty, false);
            }).Subscribe(prop =>
            {
                IsMemberSearching = false;
            });
        }
        
        /// <summary>
        /// 文本转数字，无法转换时为 0
        /// </summary>
        private static int ToInt32(string text)
        {
            int value;
            return int.TryParse(text, out value) ? value : 0;
        }

        /// <summary>
        /// The long parse lets phone-length values such as 11-digit numbers count as positive,
        /// where an int parse would give 0.
        /// </summary>
        private static long ToInt64(string text)
        {
            long value;
            return long.TryParse(text, out value) ? value : 0;
        }

        /// <summary>
        /// Returns false after showing a message as soon as one limit fails. Minimum spend is
        /// checked only when least_cost_check is 1, and the day and hour limits only when
        /// TimeLimitType is 1.
        /// </summary>
        private bool CanUseVoucher(EVoucherRule rule, decimal nonGivetotalPrice)
        {
            /* 限制检查
             * 1 代金券使用最低标准
             * 2 代金券使用时段
             */
            if (rule.least_cost_check == 1)
            {
                if (nonGivetotalPrice < rule.least_cost)
                {
                    HttpBaseHelper.Instance.ShowMessage(string.Format("订单金额小于优惠券使用最低标准￥{0}", rule.least_cost), "提示");
                    return false;
                }
            }
            if (rule.TimeLimitType == 1)
            {
                //星期
                if (string.IsNullOrEmpty(rule.allow_day + ""))
                {
                    HttpBaseHelper.Instance.ShowMessage("优惠券时间段限制有误", "提示");
                    return false;
                }
                var AllSet = false;
                // allow_day is JSON text holding a string array. A first element of "all" allows
                // every day and "none" allows none. Otherwise the entries are day codes, with 0
                // for Sunday through 6 for Saturday. An empty array allows no day.
                var allowedDays = JsonConvert.DeserializeObject<string[]>(rule.allow_day + "").ToList();
                if (allowedDays != null && allowedDays.Any())
                {
                    if (allowedDays[0].ToLower() == "all")
                        AllSet = true;
                    else if (allowedDays[0].ToLower() == "none")
                        AllSet = false;
                    else
                    {
                        var curWeekDay = "";
                        switch (DateTime.Now.DayOfWeek)
                        {
                            case System.DayOfWeek.Sunday: curWeekDay = "0"; break;
                            case System.DayOfWeek.Monday: curWeekDay = "1"; break;
                            case System.DayOfWeek.Tuesday: curWeekDay = "2"; break;
                            case System.DayOfWeek.Wednesday: curWeekDay = "3"; break;
                            case System.DayOfWeek.Thursday: curWeekDay = "4"; break;
                            case System.DayOfWeek.Friday: curWeekDay = "5"; break;
                            case System.DayOfWeek.Saturday: curWeekDay = "6"; break;
                        }
                        AllSet = allowedDays.Exists(it => it == curWeekDay);
                    }
                }
                if (!AllSet)
                {
                    HttpBaseHelper.Instance.ShowMessage("不在优惠券使用时段", "提示");
                    return false;
                }
                //时段
                if (rule.js_hour_start != null && rule.js_hour_end != null && !string.IsNullOrEmpty(rule.js_hour_start + "") && !string.IsNullOrEmpty(rule.js_hour_end + ""))
                {
                    var js_hour_starts = JsonConvert.DeserializeObject<string[]>(rule.js_hour_start + "");
                    var js_hour_ends = JsonConvert.DeserializeObject<string[]>(rule.js_hour_end + "");
                    if (js_hour_starts == null || js_hour_ends == null || js_hour_starts.Length != js_hour_ends.Length)
                    {
                        HttpBaseHelper.Instance.ShowMessage("优惠券时间段限制有误", "提示");
                        return false;
                    }
                    var isAccepted = false;
                    for (int i = 0; i < js_hour_starts.Length; i++)
                    {
                        // Now is cut to the minute, and both ends of a window are inclusive. A
                        // pass through any window accepts, so with starts ["09:00","18:00"] and
                        // ends ["11:00","21:00"] a time of 10:30 passes.
                        var nowText = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                        var startText = DateTime.Now.ToString("yyyy-MM-dd ") + js_hour_starts[i];
                        var endText = DateTime.Now.ToString("yyyy-MM-dd ") + js_hour_ends[i];
                        DateTime now = DateTime.Parse(nowText), start, end;
                        var startParsed = DateTime.TryParse(startText, out start);
                        var endParsed = DateTime.TryParse(endText, out end);
                        if (!startParsed || !endParsed)
                        {
                            HttpBaseHelper.Instance.ShowMessage("优惠券时段设置有误", "提示");
                            return false;
                        }
                        if (start <= now && now <= end)
                        {
                            isAccepted = true; break;
                        }
                    }
                    if (!isAccepted)
                    {
                        HttpBaseHelper.Instance.ShowMessage("不在优惠券使用时段", "提示");
                        return false;
                    }
                }
            }
            return true;
        }
        

        #region Tips

        /// <summary>
        /// 清除提示信息为结账做准备
        /// </summary>
        /// <param name="canCheckout">殊勋是否可以进行结账操作</param>
        private void ClearTipMessage(bool canCheckout = true)
        {
            // Also clears _isRefund, so the next submit through CheckOutSumbitCommandAction is an
            // ordinary checkout.
            _isRefund = false;
            IsShowWaiting = false;
            Message = string.Empty;
            IsCheckoutEnabled = canCheckout;
            // Tells subscribers of the message event to clear their tips too, through the
            // ClearTipMsg action on a ScanPayModel.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("SnackCardCheckoutSucess")
            {
                MessageData = new ScanPayModel() { Action = "ClearTipMsg" }
            });
        }
        #endregion

        #region privilege operate

        private void ValidateCheckoutAuth(Action action, string type = "jzsy")
        {
            // Validation and any follow-up run inside UserPrivilege, which receives the action.
            // The resulting auth view model is copied here so this view can show it.
            UserPrivilege.ValidateAuth(PrivilegeGroup.ConstomObject, type, action);
            AuthViewModel = UserPrivilege.AuthViewModel;
        }

        #endregion

        public void CheckOutSumbitCommandAction(string type)
        {
            // The waiting overlay is raised here and not cleared in this method.
            IsShowWaiting = true;
            Message = "结账中，请稍等...";
            Observable.Start(() =>
            {
                // The refund flag decides the route. ClearTipMessage resets it, and after that the
                // submit is always an ordinary checkout.
                if (_isRefund)
                {
                    RefundCheckout(type);
                }
                else
                {
                    CheckoutSubmit(type);
                }
            });
        }
    }
}
