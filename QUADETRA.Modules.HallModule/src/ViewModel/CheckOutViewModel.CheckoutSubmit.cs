/*
 * Turns the checkout screen's state into a checkout request and settles the order. CheckoutSubmit
 * first calls CheckoutParameters, which checks the amounts entered for the chosen payment type and
 * fills a RequestCheckOutSubmitDTO. That call also writes each payment entry's parsed amount back
 * into CustomPayTypes, and a false result stops the checkout. Snack and takeout orders are
 * recalculated through GetCheckoutDiscounts, given payment flow records and any member-card
 * charge, then closed through CheckoutLocal. Every other industry type posts the request
 * synchronously to the checkout URL. The snack and takeout paths read the KeyValueDouble values
 * set while the parameters were built, so that step must run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Regions;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Hall.Order;
using LorveZo.DataTransportObject.Member;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.WpfClient.UI.CustomCotrols;
using Newtonsoft.Json.Linq;

namespace WpfClient.Modules.HallModule.ViewModel
{
    /// <summary>
    /// 结账逻辑封装
    /// </summary>
    public sealed partial class CheckOutViewModel : ScViewModelBase
    {
        #region 结账
        /// <summary>
        /// 检查结账时需要的参数
        /// </summary>
        /// <param name="type">结账类型</param>
        /// <param name="requestCheckOutSubmitDTO"></param>
        /// <returns></returns>
        private bool CheckoutParameters(string type, out RequestCheckOutSubmitDTO requestCheckOutSubmitDTO)
        {
            IsCheckoutEnabled = false;//结账请求进行过程中，禁止点击结账按钮，服务返回或出错需释放控制

            // _checkoutDetail is built up across the method as a receipt summary: the cash block
            // sets it, then the payment-method loop appends one entry for each positive amount.
            _checkoutDetail = "";//清空当前结账的小票

            #region 预结算之后的优惠信息;

            //检查和处理【优惠活动】
            var privilege = string.Empty;//服务订单优惠活动信息
            // A privilege is sent only when one is selected and its ID is not "0"; otherwise the
            // privilege text stays an empty string.
            if (RespondCheckOutDTOViewModel.PrivilegeBeans != null && RespondCheckOutDTOViewModel.PrivilegeBeans.ID != "0")//优惠活动选项ID
            {
                // The selected privilege is wrapped in a one-element list of ID and discount, and
                // the JSON helper turns that list into the string sent as PrivilegeBeans.
                List<RquestIdAndDiscountDTO> temp = new List<RquestIdAndDiscountDTO>
                    {
                        new RquestIdAndDiscountDTO
                        {
                            ID = RespondCheckOutDTOViewModel.PrivilegeBeans.ID,
                            Discount = RespondCheckOutDTOViewModel.PrivilegeBeans.Discount
                        }
                    };
                privilege = SingleJsonConvertHelper.Instance.ConvertToJobject(temp);
            }
            #endregion
            // Defaults shared by every payment type. The real price comes from the precheckout
            // discount result, or from FinalPrice when that is empty. The order id comes from the
            // precheckout result, or from _orderid. The type blocks below overwrite RealPrice, the
            // unite fields and CheckType as needed.
            requestCheckOutSubmitDTO = new RequestCheckOutSubmitDTO
            {
                CheckType = type, //结账日志记录类型
                RealPrice = string.IsNullOrEmpty(RespondCheckOutDTOViewModel.Discount.RealPrice) ? FinalPrice.ToString() : RespondCheckOutDTOViewModel.Discount.RealPrice,
                CustomPayId = "0", //自定义支付方式的支付ID
                Invoice = RespondCheckOutDTOViewModel.Discount.InvoicePrice,
                WipePrice = RespondCheckOutDTOViewModel.Discount.WipePrice,
                SeatId = _seatId,
                OrderId = string.IsNullOrEmpty(RespondCheckOutDTOViewModel.OrderId) ? _orderid : RespondCheckOutDTOViewModel.OrderId,
                PrivilegeBeans = privilege,
                ClearSeat = IsNotClearDesk ? "0" : "1", //ClearSeat 0表示不清台 1表示清台
                OrderFrom = "pc"
            };

            #region 现金结账

            // Cash checkout sends the amount typed by the cashier rather than the computed price,
            // so that amount must parse as a number first.
            if (type == "cash") //如果是现金
            {
                //添加自定义验证方式
                if (!Trydouble(RealPrice))
                {
                    // Every validation failure follows the same pattern: clear the tip message,
                    // show a prompt and return false. CheckoutSubmit then stops before any request
                    // is sent.
                    ClearTipMessage(true);
                    HttpBaseHelper.Instance.ShowMessage("结账金额输入不正确!", "提示");
                    return false;
                }
                requestCheckOutSubmitDTO.RealPrice = RealPrice;
                _checkoutDetail = "现金：￥" + RealPrice;
            }

            #endregion

            #region 联合结账

            // Unite (combined) checkout splits the bill over bank, card, cash and custom amounts,
            // and all four inputs must parse as numbers.
            if (type == "unite") //如果是联合结算
            {
                requestCheckOutSubmitDTO.RealPrice = string.IsNullOrEmpty(RealPrice) ? FinalPrice.ToString() : RealPrice;
                if (!(Trydouble(UniteBank) && Trydouble(UniteCard) && Trydouble(UniteCash) && Trydouble(UniteCustom)))
                {
                    ClearTipMessage(true);
                    HttpBaseHelper.Instance.ShowMessage("结账金额输入不正确!", "提示");
                    return false;
                }

                // DifferencePrice is the amount still owed, rounded to cents, and any positive
                // remainder blocks the checkout. For example, 0.004 rounds to 0 and passes, while
                // 0.01 fails.
                if (Math.Round(double.Parse(DifferencePrice), 2) > 0)
                {
                    ClearTipMessage(true);
                    HttpBaseHelper.Instance.ShowMessage("金额未达指标！", "提示");
                    return false;
                }
                // When the final price is positive, the remainder must not be negative either, so
                // overpaying is also rejected. With a difference of -5, the absolute value 5
                // exceeds 0.001 and the checkout stops. A zero or negative final price skips this
                // check.
                if (FinalPrice > 0)
                {
                    if (Math.Abs(Math.Round(double.Parse(DifferencePrice), 2)) > 0.001)
                    {
                        ClearTipMessage(true);
                        HttpBaseHelper.Instance.ShowMessage("金额未达指标！", "提示");
                        return false;
                    }
                }
                // These unite amounts are provisional: UniteCustom and UniteCash are replaced
                // again after the payment-method loop below.
                requestCheckOutSubmitDTO.UniteBank = UniteBank;
                requestCheckOutSubmitDTO.UniteCard = UniteCard;
                requestCheckOutSubmitDTO.UniteCustom = UniteCustom;
                requestCheckOutSubmitDTO.UniteCash = UniteCash;
            }

            #endregion

            #region  欠款挂账

            // IOU checkout records the debt against the current member and requires a positive
            // amount.
            if (type == "ious") //如果是欠账
            {
                if (FinalPrice <= 0)
                {
                    ClearTipMessage(true);
                    HttpBaseHelper.Instance.ShowMessage("金额输入不正确!", "提示");
                    return false;
                }
                // The amount is sent with two decimals, a dot mark and no group separators. For
                // example, 1234.5 becomes "1234.50".
                requestCheckOutSubmitDTO.RealPrice = FinalPrice.ToString("F2", CultureInfo.InvariantCulture);
                // The debtor's name and mobile number come from the member loaded in the
                // precheckout result.
                requestCheckOutSubmitDTO.DebtsMark = DebtsMark;
                requestCheckOutSubmitDTO.DebtsMobile = RespondCheckOutDTOViewModel.Member.Mobile;
                requestCheckOutSubmitDTO.DebtsName = RespondCheckOutDTOViewModel.Member.Name;
            }

            #endregion

            #region 会员卡支付
            // This loop runs for every checkout type, not only unite. strMoney starts as the unite
            // cash input and is replaced by the cash entry's text whenever an Id -1 entry exists,
            // even when that text is blank or not a number.
            var strMoney = UniteCash;
            var sbCustomer = new StringBuilder("[");
            int customTypesCount = 0, customPayId = 0;
            bool useCash = false;
            CustomPayTypes.ForEach(m =>
            {
                // Id -1 marks the cash row; every other Id is a custom payment method.
                if (m.Id == -1)//现金
                {
                    strMoney = m.KeyValue;
                    double temp;
                    // A failed parse leaves temp at 0, so KeyValueDouble becomes 0 for blank or
                    // bad input. The snack and takeout paths later compare against this parsed
                    // value.
                    if (double.TryParse(strMoney, out temp))
                    {
                        if (temp > 0)
                        {
                            useCash = true;
                            _checkoutDetail += string.Format("现金：￥{0}；", temp);
                        }
                    }
                    m.KeyValueDouble = temp;
                }
                else//自定义支付方式
                {
                    double temp;
                    // Custom amounts are parsed the same way, and only positive ones enter the
                    // custom array and the receipt text.
                    if (double.TryParse(m.KeyValue, out temp))
                    {
                        if (temp > 0)
                        {
                            // Each positive custom amount becomes an object such as
                            // {"id":"7","value":"30"}, keeping the value as typed.
                            // customTypesCount and customPayId track how many methods were used
                            // and the last one, for the single-method case below.
                            sbCustomer.Append("{");
                            sbCustomer.AppendFormat("\"id\":\"{0}\",\"value\":\"{1}\"", m.Id, m.KeyValue);
                            sbCustomer.Append("},");
                            customTypesCount++;
                            customPayId = m.Id;
                            _checkoutDetail += string.Format("{0}：￥{1}；", m.Name, m.KeyValue);
                        }
                    }
                    m.KeyValueDouble = temp;
                }
            });
            // The trailing comma is trimmed and the array closed. With no entries the result is
            // "[]", whose length of 2 is below 4, so an empty string is sent instead; any real
            // entry makes the text much longer.
            var tempCustomer = sbCustomer.ToString().TrimEnd(',') + "]";
            if (tempCustomer.Length < 4)
            {
                tempCustomer = "";
            }
            // These assignments overwrite the unite values set earlier, whatever the checkout
            // type.
            requestCheckOutSubmitDTO.UniteCustom = tempCustomer;
            requestCheckOutSubmitDTO.UniteCash = strMoney;

            // Member use is sent as "T" unless the member text is empty or shows the unused label.
            if (string.IsNullOrEmpty(MemberInfo) || MemberInfo == "未使用")
            {
                requestCheckOutSubmitDTO.IsUseMember = "F";//会员卡（是否使用）
            }
            else
            {
                requestCheckOutSubmitDTO.IsUseMember = "T";//会员卡（是否使用）
            }

            #endregion
            //优惠信息
            if (PriviageInfo == null || PriviageInfo == "" || PriviageInfo == "未使用")
            {
                // Privilege use follows the same rule as member use: null, empty or the unused
                // label sends "F".
                requestCheckOutSubmitDTO.IsUsePrivilegeBeans = "F"; //优惠组合（是否使用）
            }
            else
            {
                requestCheckOutSubmitDTO.IsUsePrivilegeBeans = "T";//优惠组合（是否使用）
                //监控异常(用户无优惠权限,但任执行优惠操作)
                if (RespondCheckOutDTOViewModel.PrivilegeBeans == null)
                {
                    // When the screen shows a privilege in use but the precheckout result has
                    // none, the request is still sent with "T"; only a log entry records the
                    // mismatch.
                    SysLogsManager.Instance.AddLogs(string.Format("没有使用权限但传了参数T, PriviageInfo内容：{0}", PriviageInfo));
                }
            }
            //优惠券
            if (YouHuiQuanInfo == null || YouHuiQuanInfo == "未使用")
            {
                // Here only null or the unused label count as unused. An empty string takes the
                // else branch and sends the stored coupon and voucher flags as they are.
                requestCheckOutSubmitDTO.IsUseVoucher = "F"; //代金卷（是否使用）
                requestCheckOutSubmitDTO.IsUseCashCoupon = "F"; //优惠卷（是否使用）
            }
            else
            {
                requestCheckOutSubmitDTO.IsUseCashCoupon = strUseCoupon;//优惠卷（是否使用）
                requestCheckOutSubmitDTO.IsUseVoucher = strUserVoice;//代金卷（是否使用）
            }

            #region 联合结账单一自定义支付
            // decTemp holds the unite card amount; it stays 0 when the field is empty or not a
            // number.
            decimal decTemp = 0;
            if (!string.IsNullOrEmpty(requestCheckOutSubmitDTO.UniteCard)) decimal.TryParse(requestCheckOutSubmitDTO.UniteCard, out decTemp);
            // A unite checkout paid entirely by one custom method, with no card amount and no
            // positive cash, is sent as a plain custom checkout. CheckType becomes "custom",
            // CustomPayId names that method and the custom array is dropped. Two custom methods,
            // or one plus cash, stay unite.
            if (customTypesCount == 1 && type == "unite" && decTemp == 0 && !useCash)
            {
                requestCheckOutSubmitDTO.CheckType = "custom";
                requestCheckOutSubmitDTO.CustomPayId = customPayId.ToString();
                requestCheckOutSubmitDTO.UniteCustom = "";
            }
            #endregion
            // The staff id is attached last, once every branch has passed.
            requestCheckOutSubmitDTO.StaffId = EmployeeService.GetStaffId();
            return true;
        }

        /// <summary>
        /// Entry point for a checkout of the given type; nothing is sent or settled unless the
        /// parameters pass validation.
        /// </summary>
        private void CheckoutSubmit(string type)
        {
            RequestCheckOutSubmitDTO requestCheckOutSubmitDTO;
            var haveCheckoutParameters = CheckoutParameters(type, out requestCheckOutSubmitDTO);
            if (!haveCheckoutParameters)
                return;
            // Snack and takeout orders are settled locally by their own methods, which take the
            // order id, invoice and card amount from the request built above.
            if (_industryType == IndustryType.Snack)
            {
                SnackCheckout(requestCheckOutSubmitDTO, type);
            }
            else if (_industryType == IndustryType.Takeout)
            {
                TakeawayCheckout(requestCheckOutSubmitDTO, type);
            }
            else
            {
                // Other industry types send the request as JSON to _checkoutUrl and wait for the
                // reply.
                var paramJsonString = SingleJsonConvertHelper.Instance.ConvertToString(requestCheckOutSubmitDTO);
                JObject requestJObject = HttpBaseHelper.Instance.GetRequestJObjectSync(_checkoutUrl, paramJsonString, 0);
                // The response is logged only when one came back, but HandleCheckoutResult still
                // receives it when it is null.
                if (requestJObject != null)
                {
                    SysLogsManager.Instance.AddLogs("中餐结账接口 $$$$$ %%%%% 返回：" + requestJObject);
                }
                // After the result is handled, an operation log is written for the order id
                // whatever the outcome.
                HandleCheckoutResult(requestJObject, requestCheckOutSubmitDTO);
                //每次结账都记录一次操作日志
                LorveZo.SqlServiceHelper.Services.CommonServices.PhpOperateLogSync(requestCheckOutSubmitDTO.OrderId);
            }
        }

        /// <summary>
        /// Resets the screen after a refused local checkout: it clears the snack card-checkout
        /// flag, hides the dimming overlay, closes the region view and clears the tip message.
        /// </summary>
        private void CheckoutExceUIRefresh()
        {
            isSnackCardCheckout = false;
            BlackOpacityVisible = Visibility.Collapsed;
            CloseRegionView();
            ClearTipMessage(true);
        }

        /// <summary>
        /// 小吃快餐培训版模式的结账逻辑
        /// </summary>
        /// <param name="requestCheckOutSubmitDTO"></param>
        /// <param name="checkType"></param>
        private void SnackCheckout(LorveZo.DataTransportObject.Hall.RequestCheckOutSubmitDTO requestCheckOutSubmitDTO, string checkType)
        {
            // The order id must be numeric, because int.Parse throws otherwise; a blank invoice
            // counts as 0.
            int orderId = int.Parse(requestCheckOutSubmitDTO.OrderId);
            var invoice = string.IsNullOrEmpty(requestCheckOutSubmitDTO.Invoice) ? 0M : decimal.Parse(requestCheckOutSubmitDTO.Invoice);
            string outWindowMessage = "";
            // GetCheckoutDiscounts recalculates the order locally. On failure it returns null and
            // leaves the reason in outWindowMessage for the prompt.
            var resultCalculate = GetCheckoutDiscounts(orderId, ref outWindowMessage, true, _industryType);
            //计算失败提示
            if (resultCalculate == null)
            {
                HttpBaseHelper.Instance.ShowMessage(outWindowMessage, "结账提示");
                CheckoutExceUIRefresh();
                return;
            }
            // Orders that are missing, already settled or cancelled are refused, each with the
            // same prompt-then-reset sequence.
            if (resultCalculate.COrder == null)
            {
                HttpBaseHelper.Instance.ShowMessage("获取订单信息失败", "提示");
                CheckoutExceUIRefresh();
                return;
            }
            if (resultCalculate.COrder.Is_done == 1)
            {
                HttpBaseHelper.Instance.ShowMessage("该订单已结账", "提示");
                CheckoutExceUIRefresh();
                return;
            }
            if (resultCalculate.COrder.Is_cancel == 1)
            {
                HttpBaseHelper.Instance.ShowMessage("该订单已取消", "提示");
                CheckoutExceUIRefresh();
                return;
            }
            // The invoice amount is stored on both the order and the checkout data.
            // ReceivablePrice starts as FinalPrice, and the cash branch replaces it with the
            // amount tendered.
            resultCalculate.COrder.Invoice = resultCalculate.CheckoutDatas.Invoice = invoice;
            double cardMoney = 0, customMoney = 0;
            resultCalculate.CheckoutDatas.ReceivablePrice = (decimal)FinalPrice;
            // checkoutTypes collects one payment flow record per method. PayTypeId 1 is cash, 2
            // member card, 5 WeChat and 6 Alipay, and custom methods use their own Id. A type with
            // no branch below leaves the list empty.
            List<CheckoutTypeAmount> checkoutTypes = new List<CheckoutTypeAmount>();

            //创建支付流水记录
            if (checkType == "cash")
            {
                checkoutTypes.Add(new CheckoutTypeAmount { CheckName = "现金", CheckoutAmount = (double)resultCalculate.CheckoutDatas.YingShouAfterRound, CheckType = checkType, PayTypeId = 1 });

                resultCalculate.CheckoutDatas.ReceivablePrice = decimal.Parse(RealPrice);
                // Change is the cash tendered minus the rounded amount due, plus any earnest money
                // not refunded. For example, tendering 100 against 86 with earnest 20 and 5
                // refunded gives 100 - 86 + 15 = 29.
                resultCalculate.CheckoutDatas.ChangePrice = resultCalculate.CheckoutDatas.ReceivablePrice - resultCalculate.CheckoutDatas.YingShouAfterRound + (resultCalculate.CheckoutDatas.Earnest > 0 ? resultCalculate.CheckoutDatas.Earnest - resultCalculate.CheckoutDatas.RefundEarnest : 0M);
            }
            else if (checkType == "card")
            {
                checkoutTypes.Add(new CheckoutTypeAmount { CheckName = "会员卡", CheckoutAmount = (double)resultCalculate.CheckoutDatas.YingShouAfterRound, CheckType = checkType, PayTypeId = 2 });
            }
            else if (checkType == "wxpay")
            {
                checkoutTypes.Add(new CheckoutTypeAmount { CheckName = "微信", CheckoutAmount = (double)resultCalculate.CheckoutDatas.YingShouAfterRound, CheckType = checkType, PayTypeId = 5 });
            }
            else if (checkType == "alipay")
            {
                checkoutTypes.Add(new CheckoutTypeAmount { CheckName = "支付宝", CheckoutAmount = (double)resultCalculate.CheckoutDatas.YingShouAfterRound, CheckType = checkType, PayTypeId = 6 });
            }
            else if (checkType == "unite")
            {
                // For unite, the card amount comes from the request and the cash amount from the
                // KeyValueDouble set while the request was built.
                cardMoney = string.IsNullOrEmpty(requestCheckOutSubmitDTO.UniteCard) ? 0 : double.Parse(requestCheckOutSubmitDTO.UniteCard);
                customMoney = CustomPayTypes.FirstOrDefault(it => it.Id == -1).KeyValueDouble;
                double yingshou = (double)resultCalculate.CheckoutDatas.YingShouAfterRound;
                // If one method alone covers the whole rounded amount, the unite checkout is
                // recorded as that single type, checking cash first, then card, then the first
                // custom method with that value. The comparison is exact double equality, so 86
                // matches 86.0 but not 85.999.
                if (customMoney == yingshou)
                {
                    checkType = "cash";
                    checkoutTypes.Add(new CheckoutTypeAmount { CheckName = "现金", CheckoutAmount = yingshou, CheckType = checkType, PayTypeId = 1 });
                }
                else if (cardMoney == yingshou)
                {
                    checkType = "card";
                    checkoutTypes.Add(new CheckoutTypeAmount { CheckName = "会员卡", CheckoutAmount = yingshou, CheckType = checkType, PayTypeId = 2 });
                }
                else if (CustomPayTypes.Any(it => it.Id > 0 && it.KeyValueDouble == yingshou))
                {
                    var customPayType = CustomPayTypes.FirstOrDefault(it => it.Id > 0 && it.KeyValueDouble == yingshou);
                    checkType = "custom";
                    checkoutTypes.Add(new CheckoutTypeAmount { CheckName = customPayType.Name, CheckoutAmount = yingshou, CheckType = checkType, PayTypeId = customPayType.Id });
                }
                else
                {
                    // Otherwise each positive entry becomes its own record, with the Id -1 row
                    // recorded as cash, followed by the card amount if there is one; checkType
                    // stays "unite".
                    CustomPayTypes.ForEach(it =>
                    {
                        if (it.KeyValueDouble > 0)
                        {
                            if (it.Id > 0)
                            {
                                checkoutTypes.Add(new CheckoutTypeAmount { CheckName = it.Name, CheckoutAmount = it.KeyValueDouble, CheckType = "custom", PayTypeId = it.Id });
                            }
                            else
                            {
                                checkoutTypes.Add(new CheckoutTypeAmount { CheckName = "现金", CheckoutAmount = it.KeyValueDouble, CheckType = "cash", PayTypeId = 1 });
                            }
                        }
                    });
                    if (cardMoney > 0)
                    {
                        checkoutTypes.Add(new CheckoutTypeAmount { CheckName = "会员卡", CheckoutAmount = cardMoney, CheckType = "card", PayTypeId = 2 });
                    }
                }
            }

            //把会员逻辑放在此处，1：因为联合结账里面有可能使用会员优惠
            if (checkType == "card")
            {
                // A card checkout, whether chosen directly or collapsed from unite, charges the
                // full rounded amount to the member card first. If MemberPay fails, the method
                // returns without calling CheckoutLocal or resetting the screen.
                MemberBriefInfo memberInfo = null;
                string handleMessage = "";
                //进行支付扣费
                if (!MemberPay(resultCalculate, resultCalculate.CheckoutDatas.YingShouAfterRound, ref memberInfo, ref handleMessage))
                {
                    return;
                }
                // Only this path passes the card's handle message on to CheckoutLocal.
                CheckoutLocal(checkType, resultCalculate, memberInfo, handleMessage, requestCheckOutSubmitDTO, checkoutTypes);
            }
            else
            {
                MemberBriefInfo memberInfo1 = null;
                MemberBriefInfo memberInfo2 = null;
                string handleMessage = "";

                // For other types, a card share of a unite payment is charged first. When there is
                // no card share, a positive point discount is applied to the member's points
                // instead. Either call failing ends the checkout.
                if (cardMoney > 0)
                {
                    //进行支付扣费
                    if (!MemberPay(resultCalculate, (decimal)cardMoney, ref memberInfo2, ref handleMessage))
                    {
                        return;
                    }
                }
                else
                {
                    //优惠金额对会员卡的积分产生影响
                    if (resultCalculate.CheckoutDatas.PointDiscount > 0)
                    {
                        if (!MemberPointDiscount(resultCalculate, ref memberInfo1)) return;
                    }
                }
                if (checkType == "unite")
                {
                    // A unite checkout passes the member from whichever step ran. Other types pass
                    // only the point-discount member, which stays null when no discount applied.
                    CheckoutLocal(checkType, resultCalculate, cardMoney > 0 ? memberInfo2 : memberInfo1, "", requestCheckOutSubmitDTO, checkoutTypes);
                }
                else
                {
                    CheckoutLocal(checkType, resultCalculate, memberInfo1, "", requestCheckOutSubmitDTO, checkoutTypes);
                }
            }
        }

        /// <summary>
        /// 外卖模块结账逻辑
        /// </summary>
        /// <param name="requestCheckOutSubmitDTO"></param>
        /// <param name="checkType"></param>
        private void TakeawayCheckout(LorveZo.DataTransportObject.Hall.RequestCheckOutSubmitDTO requestCheckOutSubmitDTO, string checkType)
        {
            // Follows SnackCheckout step for step, apart from the failure handling and the change
            // calculation noted below.
            int orderId = int.Parse(requestCheckOutSubmitDTO.OrderId);
            var invoice = string.IsNullOrEmpty(requestCheckOutSubmitDTO.Invoice) ? 0M : decimal.Parse(requestCheckOutSubmitDTO.Invoice);
            string outWindowMessage = "";
            var resultCalculate = GetCheckoutDiscounts(orderId, ref outWindowMessage, true, _industryType);
            //计算失败提示
            if (resultCalculate == null)
            {
                // Unlike the snack path, a failed calculation or a missing order only clears the
                // card-checkout flag, leaving the overlay and region view open. Settled or
                // cancelled orders still get the full reset.
                HttpBaseHelper.Instance.ShowMessage(outWindowMessage, "结账提示");
                isSnackCardCheckout = false;
                return;
            }
            if (resultCalculate.COrder == null)
            {
                HttpBaseHelper.Instance.ShowMessage("获取订单信息失败", "提示");
                isSnackCardCheckout = false;
                return;
            }
            if (resultCalculate.COrder.Is_done == 1)
            {
                HttpBaseHelper.Instance.ShowMessage("该订单已结账", "提示");
                CheckoutExceUIRefresh();
                return;
            }
            if (resultCalculate.COrder.Is_cancel == 1)
            {
                HttpBaseHelper.Instance.ShowMessage("该订单已取消", "提示");
                CheckoutExceUIRefresh();
                return;
            }
            resultCalculate.COrder.Invoice = resultCalculate.CheckoutDatas.Invoice = invoice;
            double cardMoney = 0, customMoney = 0;
            List<CheckoutTypeAmount> checkoutTypes = new List<CheckoutTypeAmount>();
            // ReceivablePrice starts as FinalPrice, and only the cash branch replaces it with the
            // amount tendered.
            resultCalculate.CheckoutDatas.ReceivablePrice = (decimal)FinalPrice;
            //创建支付流水记录
            if (checkType == "cash")
            {
                checkoutTypes.Add(new CheckoutTypeAmount { CheckName = "现金", CheckoutAmount = (double)resultCalculate.CheckoutDatas.YingShouAfterRound, CheckType = checkType, PayTypeId = 1 });

                resultCalculate.CheckoutDatas.ReceivablePrice = decimal.Parse(RealPrice);
                // Takeout change has no earnest term: tendering 50 against 42.5 gives 7.5.
                resultCalculate.CheckoutDatas.ChangePrice = resultCalculate.CheckoutDatas.ReceivablePrice - resultCalculate.CheckoutDatas.YingShouAfterRound;
            }
            else if (checkType == "card")
            {
                checkoutTypes.Add(new CheckoutTypeAmount { CheckName = "会员卡", CheckoutAmount = (double)resultCalculate.CheckoutDatas.YingShouAfterRound, CheckType = checkType, PayTypeId = 2 });
            }
            else if (checkType == "wxpay")
            {
                checkoutTypes.Add(new CheckoutTypeAmount { CheckName = "微信", CheckoutAmount = (double)resultCalculate.CheckoutDatas.YingShouAfterRound, CheckType = checkType, PayTypeId = 5 });
            }
            else if (checkType == "alipay")
            {
                checkoutTypes.Add(new CheckoutTypeAmount { CheckName = "支付宝", CheckoutAmount = (double)resultCalculate.CheckoutDatas.YingShouAfterRound, CheckType = checkType, PayTypeId = 6 });
            }
            else if (checkType == "unite")
            {
                // Unite handling matches the snack path: it collapses to a single method when one
                // covers the full amount, otherwise it records each positive method plus the card
                // share.
                cardMoney = string.IsNullOrEmpty(requestCheckOutSubmitDTO.UniteCard) ? 0 : double.Parse(requestCheckOutSubmitDTO.UniteCard);
                customMoney = CustomPayTypes.FirstOrDefault(it => it.Id == -1).KeyValueDouble;
                double yingshou = (double)resultCalculate.CheckoutDatas.YingShouAfterRound;
                if (customMoney == yingshou)
                {
                    checkType = "cash";
                    checkoutTypes.Add(new CheckoutTypeAmount { CheckName = "现金", CheckoutAmount = yingshou, CheckType = checkType, PayTypeId = 1 });
                }
                else if (cardMoney == yingshou)
                {
                    checkType = "card";
                    checkoutTypes.Add(new CheckoutTypeAmount { CheckName = "会员卡", CheckoutAmount = yingshou, CheckType = checkType, PayTypeId = 2 });
                }
                else if (CustomPayTypes.Any(it => it.Id > 0 && it.KeyValueDouble == yingshou))
                {
                    var customPayType = CustomPayTypes.FirstOrDefault(it => it.Id > 0 && it.KeyValueDouble == yingshou);
                    checkType = "custom";
                    checkoutTypes.Add(new CheckoutTypeAmount { CheckName = customPayType.Name, CheckoutAmount = yingshou, CheckType = checkType, PayTypeId = customPayType.Id });
                }
                else
                {
                    CustomPayTypes.ForEach(it =>
                    {
                        if (it.KeyValueDouble > 0)
                        {
                            if (it.Id > 0)
                            {
                                checkoutTypes.Add(new CheckoutTypeAmount { CheckName = it.Name, CheckoutAmount = it.KeyValueDouble, CheckType = "custom", PayTypeId = it.Id });
                            }
                            else
                            {
                                checkoutTypes.Add(new CheckoutTypeAmount { CheckName = "现金", CheckoutAmount = it.KeyValueDouble, CheckType = "cash", PayTypeId = 1 });
                            }
                        }
                    });
                    if (cardMoney > 0)
                    {
                        checkoutTypes.Add(new CheckoutTypeAmount { CheckName = "会员卡", CheckoutAmount = cardMoney, CheckType = "card", PayTypeId = 2 });
                    }
                }
            }

            //把会员逻辑放在此处，1：因为联合结账里面有可能使用会员优惠
            if (checkType == "card")
            {
                // A card checkout charges the full rounded amount first, and a failed charge
                // returns without settling the order.
                MemberBriefInfo memberInfo = null;
                string handleMessage = "";
                //进行支付扣费
                if (!MemberPay(resultCalculate, resultCalculate.CheckoutDatas.YingShouAfterRound, ref memberInfo, ref handleMessage))
                {
                    return;
                }
                CheckoutLocal(checkType, resultCalculate, memberInfo, handleMessage, requestCheckOutSubmitDTO, checkoutTypes);
            }
            else
            {
                // cardMoney is set only in the unite branch, so other types go straight to the
                // point-discount check.
                MemberBriefInfo memberInfo1 = null;
                MemberBriefInfo memberInfo2 = null;
                string handleMessage = "";
                //联合结账在里面进行判断
                if (cardMoney > 0)
                {
                    //进行支付扣费
                    if (!MemberPay(resultCalculate, (decimal)cardMoney, ref memberInfo2, ref handleMessage))
                    {
                        return;
                    }
                }
                else
                {
                    //优惠金额对会员卡的积分产生影响
                    if (resultCalculate.CheckoutDatas.PointDiscount > 0)
                    {
                        if (!MemberPointDiscount(resultCalculate, ref memberInfo1)) return;
                    }
                }
                if (checkType == "unite")
                {
                    // The member passed on comes from the card charge when there was one,
                    // otherwise from the point-discount step.
                    CheckoutLocal(checkType, resultCalculate, cardMoney > 0 ? memberInfo2 : memberInfo1, "", requestCheckOutSubmitDTO, checkoutTypes);
                }
                else
                {
                    CheckoutLocal(checkType, resultCalculate, memberInfo1, "", requestCheckOutSubmitDTO, checkoutTypes);
                }
            }
        }
        #endregion
    }
}
