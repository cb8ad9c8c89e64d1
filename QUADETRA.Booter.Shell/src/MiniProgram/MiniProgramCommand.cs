/*
 * Handles the requests that a mini program client sends to this desk or tablet client: placing
 * dine-in and snack orders, reading an order's dishes, checking a seat, placing a prepaid booking
 * and settling the bill. Init picks one set of server URLs and a checkout action by industry type,
 * and every other method relies on it having run first. Each request method turns the message body
 * into a form-encoded GET against the store server through HttpBaseHelper. It then builds a reply
 * from a format template whose {0} and {1} receive literal braces. Most methods return that reply;
 * Checkout returns an empty string at once, and CheckoutSubmit later pushes its reply through
 * WXSocketClient. The seatId field is shared state: GetOrderInfo and CheckoutSubmit write it, and
 * CheckoutParameters reads it.
 */
using System;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Hall.Order;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.DataTransportObject.WXSocketModel;
using LorveZo.Service.Core.Helpers;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Booter.Shell.ViewModel;
using ClientService = LorveZo.WpfClient.Transport.ClientService;
using JsonConvertTool = LorveZo.Tool.JsonConvertTool;
using MiviDor.Client;
using MiviDor.MiniProgram;
using MiviDor.Speech;
using System.Collections.Generic;
using LorveZo.SqlServiceHelper.Model;
using System.Text;
using System.Threading;
using System.Reactive.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorveZo.Tool.MefTool;
using Voucher = LorveZo.DataTransportObject.WXSocketModel.Voucher;

namespace LorveZo.WpfClient.Booter.Shell.MiniProgram
{
    /// <summary>
    /// 小程序作为服务器，后台桌台平板端作为客户端，完成相关操作
    /// </summary>
    public class MiniProgramCommand : IMiniProgramCommand
    {
        /// <summary>
        /// 事件聚合器
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// 初始化
        /// </summary>
        public MiniProgramCommand()
        {
            // Resolves the Prism event aggregator from the global service locator, so the locator
            // must be configured before this class is constructed. The aggregator carries the
            // seat-refresh and print events published after orders and checkouts.
            this._eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        }

        /// <summary>
        /// Set by Init and read by CheckoutSubmit, AddSpeak and SeatOrderWithEarnest to choose
        /// between the Hall steps and the Snack steps.
        /// </summary>
        private IndustryType _industryType; //餐饮类型
        /// <summary>
        /// Goes into the {22} action slot of every checkout reply built by GetCheckoutRequestJson,
        /// so checkout replies carry the Hall or Snack action chosen in Init.
        /// </summary>
        private string _checkoutAction;//推送action
        /// <summary>
        /// These endpoint fields stay null until Init runs. The Snack branch assigns no seat-check
        /// URL, and only SeatOrderCheck reads that field.
        /// </summary>
        private string _checkoutUrl;
        private string _addOrderUrl;
        private string _getOrderInfoUrl;
        private string _searchMemberUrl;
        private string _relationMemberUrl;
        private string _searchVoucherUrl;
        private string _cancelVoucherUrl;
        /// <summary>
        /// The endpoint InitOrder calls to load an order's checkout data, including the member, the
        /// discounts and the final price.
        /// </summary>
        private string _initOrderUrl;
        private string _seatOrderCheckUrl;
        /// <summary>
        /// 初始化数据
        /// </summary>
        public void Init(IndustryType type)
        {
            // Each branch assigns the URL set for one industry. Some URLs are built by appending a
            // path to UrlBasePath, and others come ready-made from UrlPathInfo. A type other than
            // Hall or Snack matches no case, so every URL and the checkout action stay null while
            // the type is still stored below.
            switch (type)
            {
                case IndustryType.Hall:
                    this._checkoutAction = "client_to_seat_checkout";
                    this._initOrderUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "ScreenCheckout/init");
                    this._searchVoucherUrl = UrlPathInfo.Instance.ScreenCheckoutOnSearchVoucherClick;
                    this._searchMemberUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "ScreenMember/searchById");
                    this._relationMemberUrl = UrlPathInfo.Instance.ScreenCheckoutOnSearchMemberClick;
                    this._cancelVoucherUrl = UrlPathInfo.Instance.ScreenCheckoutOnCancelVoucherClick;
                    this._checkoutUrl = UrlPathInfo.Instance.ScreenCheckoutOnCheckoutClick;
                    this._addOrderUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "ScreenMain/onWeimodCreateOrderClick");
                    this._getOrderInfoUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "ScreenMain/getOrderInfoByWeimod");
                    this._seatOrderCheckUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "ScreenMain/onWeimodCheckCreate");
                    break;
                case IndustryType.Snack:
                    this._checkoutAction = "client_to_snack_checkout";
                    this._initOrderUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "KcCheckout/init");
                    this._searchMemberUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "ScreenMember/searchById");
                    this._searchVoucherUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "KcCheckout/onSearchVoucherClick");
                    this._relationMemberUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "KcCheckout/onSearchMemberClick");
                    this._cancelVoucherUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "KcCheckout/onCancelVoucherClick");
                    this._checkoutUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "KcCheckout/onCheckoutClick");
                    this._addOrderUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "ScreenMain/onWeimodCreateSnackClick");
                    this._getOrderInfoUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "ScreenMain/getSnackInfoByWeimod");
                    break;
            }
            this._industryType = type;

        }

        /// <summary>
        /// 添加订单
        /// </summary>
        /// <param name="data">微信信息</param>
        /// <returns>返回结果</returns>
        public string AddSeatOrder(WXMsgModel data)
        {
            // Reply template. {0} and {1} take literal braces because string.Format treats braces
            // as placeholders; for example, formatting "{0}x{1}" with "{" and "}" yields "{x}".
            // The remaining slots are {2} for the goods status, {3} for SUCCESS or FAIL, {4} for
            // the message, {5} for the client id and {6} for the timestamp.
            var json = "{0}\"action\":\"say\",\"data\":{0}\"body\":{0}\"action\":\"client_to_seat_order\",\"goods_status\":\"{2}\",\"result\":\"{3}\",\"type\":\"\",\"result_msg\":\"{4}\"{1},\"object\":{0}\"type\":\"client\",\"value\":\"{5}\"{1}{1},\"timestamp\":{6}{1}";
            try
            {
                //加入订单
                var param = string.Format("seat_id={0}&number={1}&mark={2}&goods={3}", data.Data.Body.SeatId, data.Data.Body.People, Uri.EscapeDataString(data.Data.Body.remark ?? ""),
                    Uri.EscapeDataString(JsonConvert.SerializeObject(data.Data.Body.GoodsList)));
                // Remark and goods are URL-escaped because they carry free text and JSON inside a
                // form-encoded query string, and a null remark is sent as an empty string.
                JObject jObject = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(_addOrderUrl, param, 0);
                // A missing or non-boolean result field makes the cast throw. That exception lands
                // in the catch below and produces a FAIL reply.
                if ((bool)jObject["result"])
                {                    
                    //发送刷新订单信息
                    _eventAggregator.GetEvent<RefreshSeatEvent>().Publish(true);

                    //打印小票
                    _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                    // On success the server's data.status is returned as goods_status. The refresh
                    // and print events are published before the reply is built.
                    return string.Format(json, "{", "}", jObject["data"]["status"], "SUCCESS", "", data.Data.From.ClientId, DatetimeHelper.GetTimeStamp(DateTime.Now));
                }
                else
                {
                    // A refused order reports the goods status refuse, carrying the server's msg,
                    // or a fixed fallback text when msg is empty.
                    var error = jObject["msg"].ToString();
                    if (string.IsNullOrEmpty(error))
                    {
                        error = "下单失败，请稍后重试";
                    }
                    return string.Format(json, "{", "}", "refuse", "FAIL", error, data.Data.From.ClientId, DatetimeHelper.GetTimeStamp(DateTime.Now));
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "小程序下单", "");
                // Any exception, including a failed request or a missing field, is logged and
                // turned into a FAIL reply whose message ends with the exception text.
                return string.Format(json, "{", "}","refuse", "FAIL", "下单失败：" + ex.Message, data.Data.From.ClientId, DatetimeHelper.GetTimeStamp(DateTime.Now));
            }
        }

        private string seatId = ""; //座位号 - 1-9；
        /// <summary>
        /// Format string with four slots: {0} the cloud host, {1} the login token, {2} the device
        /// GUID from config and {3} the WeChat order number. CheckoutSubmit and
        /// SeatOrderWithEarnest both fill it to ask whether a WeChat payment has completed.
        /// </summary>
        private string checkWxpayUrl = "{0}/rest/CApiPay/weChatAppOrder?token={1}&device_sid={2}&wx_order_no={3}";
        /// <summary>
        /// 获取菜品订单数据
        /// </summary>
        /// <param name="data">微信信息</param>
        /// <returns>返回结果</returns>
        public string GetOrderInfo(WXMsgModel data)
        {
            // Typed fallback reply used on every failure path in this method. Result and ResultMsg
            // are set only when something fails, and the object is then serialized with
            // JsonConvert.
            WXOrderListModel resultData = new WXOrderListModel()
            {
                Action = "say",
                Timestamp = DatetimeHelper.GetTimeStamp(DateTime.Now),
                Data = new OrderData()
                {
                    Body = new OrderGoodBody() { Action = "client_to_seat_get_order", Data = new OrderGoodData() },
                    Object = new OrderGoodObject() { Type = "client", Value = data.Data.From.ClientId }
                }
            };
            // Success template. {2} receives the order data JSON unquoted, so it must be valid
            // JSON text. The other slots are {3} result, {4} message, {5} client id and {6}
            // timestamp.
            var json = "{0}\"action\":\"say\",\"data\":{0}\"body\":{0}\"action\":\"client_to_seat_get_order\",\"data\":{2},\"result\":\"{3}\",\"result_msg\":\"{4}\",\"type\":\"\"{1},\"object\":{0}\"type\":\"client\",\"value\":\"{5}\"{1}{1},\"timestamp\":{6}{1}";
            try
            {
                // Writes the shared seatId field, which CheckoutParameters later reads for any
                // checkout running on this instance.
                seatId = data.Data.Body.SeatId;
                string param = "";
                // GetOrderIsReview fills orderId. When that call returns true, the member, voucher
                // and init steps are skipped and its orderId is used directly for the dish query.
                string orderId = "";
                //1.当前订单未被审核-判断当前订单是否未被审核
                if (!ArtmainService.GetOrderIsReview(seatId, out orderId))
                {
                    //1.1绑定会员信息并初始化订单
                    if (!string.IsNullOrEmpty(data.Data.Body.member_id) && data.Data.Body.member_id != "0")
                    {
                        //绑定会员信息
                        string memberError = BindMember(data.Data.Body.member_id, "", seatId);
                        // A member id that is empty or "0" means there is no member, so binding
                        // runs only for a real id. A bind error ends the request with FAIL before
                        // the voucher and init steps run.
                        if (!string.IsNullOrEmpty(memberError))
                        {
                            resultData.Data.Body.Result = "FAIL";
                            resultData.Data.Body.ResultMsg = memberError;
                            return JsonConvert.SerializeObject(resultData);
                        }
                    }
                    //1.2绑定优惠券信息并初始化订单
                    if (!string.IsNullOrEmpty(data.Data.Body.voucher_sn) && data.Data.Body.voucher_sn != "0")
                    {
                        //绑定优惠券信息
                        string voucherError = BindVoucher(data.Data.Body.voucher_sn, "", seatId);
                        // A voucher bind error likewise ends the request before the order is
                        // initialised; when no voucher is given, CancelVoucher clears any voucher
                        // on the order instead.
                        if (!string.IsNullOrEmpty(voucherError))
                        {
                            resultData.Data.Body.Result = "FAIL";
                            resultData.Data.Body.ResultMsg = voucherError;
                            return JsonConvert.SerializeObject(resultData);
                        }
                    }
                    else
                    {
                        //取消优惠券绑定
                        CancelVoucher(orderId, seatId);
                    }
                    //初始化订单
                    RespondCheckOutDTO respondCheckOutDTO;
                    // InitOrder is called with an empty order id and only the seat id, so the
                    // server finds the order from the seat.
                    string initError = InitOrder("", seatId, out respondCheckOutDTO);
                    if (!string.IsNullOrEmpty(initError))
                    {
                        resultData.Data.Body.Result = "FAIL";
                        resultData.Data.Body.ResultMsg = initError;
                        return JsonConvert.SerializeObject(resultData);
                    }
                    // An empty init error means the helper succeeded with a non-null DTO, so its
                    // OrderId can be read safely here and is what the dish query below uses.
                    orderId = respondCheckOutDTO.OrderId;
                }
                //获取菜品订单
                param = string.Format("order_id={0}",orderId);
                // Fetches the dish list for the order. A false result marks the reply FAIL with
                // the server's message, but the data field is still embedded in the reply.
                JObject jObject = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(_getOrderInfoUrl, param, 0);
                string result = "SUCCESS";
                string msg = "";
                if (!(bool)jObject["result"])
                {
                    result = "FAIL";
                    msg = jObject["msg"].ToString();
                }
                // JToken.ToString indents its output, so spaces and CRLF line breaks are removed
                // to keep the reply compact; this also drops any spaces inside string values. A
                // null data field throws here, and the catch then sends the typed FAIL reply.
                json = string.Format(json, "{", "}", jObject["data"].ToString().Replace(" ", "").Replace("\r\n", ""), result, msg,
                    data.Data.From.ClientId, DatetimeHelper.GetTimeStamp(DateTime.Now));
                return json;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and answered with the typed reply, with a fixed prefix
                // before the exception message.
                SysLogsManager.Instance.AddError(ex, "小程序获取菜品", "");
                resultData.Data.Body.Result = "FAIL";
                resultData.Data.Body.ResultMsg = "获取菜品订单发生异常：" + ex.Message;
                return JsonConvert.SerializeObject(resultData);
            }
        }

        /// <summary>
        /// Checkout
        /// </summary>
        /// <param name="data">微信信息</param>
        /// <returns>返回结果</returns>
        public string Checkout(WXMsgModel data)
        {
            // Runs the whole checkout on a background scheduler through Rx, so the caller gets an
            // empty string at once. The empty subscriber discards the boolean result, and the real
            // reply goes out through WXSocketClient inside CheckoutSubmit.
            Observable.Start<bool>(() =>
            {
                //餐饮结账
                bool result = false;
                // A card payment always asks to use the member. A voucher counts as used when
                // voucher_sn is neither empty nor "0".
                if (data.Data.Body.pay_type == "card") //会员卡结账
                {
                    result = CheckoutSubmit("card", true, !string.IsNullOrEmpty(data.Data.Body.voucher_sn) && data.Data.Body.voucher_sn != "0" ? true : false, data);
                }
                else //微信结账
                {
                    // Any other pay_type is submitted as wxpay, and the member is used only when
                    // member_id is set and is not "0". For example, member_id "0" with voucher_sn
                    // "12" gives isUseMember false and IsUseVoucher true.
                    result = CheckoutSubmit("wxpay", string.IsNullOrEmpty(data.Data.Body.member_id) || data.Data.Body.member_id == "0" ? false : true, !string.IsNullOrEmpty(data.Data.Body.voucher_sn) && data.Data.Body.voucher_sn != "0" ? true : false, data);
                }
                return result;

            }).Subscribe(prop => { });

            // The empty return means the client's reply is sent later and asynchronously.
            return "";
        }

        /// <summary>
        /// 提交支付
        /// </summary>
        /// <param name="type">支付类型</param>
        /// <param name="isUseMember">是否使用会员</param>
        /// <param name="IsUseVoucher">是否使用优惠券或者礼品券</param>
        /// <param name="data">微信信息</param>
        /// <returns>返回结果</returns>
        private bool CheckoutSubmit(string type, bool isUseMember, bool IsUseVoucher, WXMsgModel data)
        {
            // Checkout reply template with thirty slots, filled in GetCheckoutRequestJson. Slots
            // {2}-{8} hold the member fields, {9} the create time, {10}-{12} the member, total and
            // voucher discounts, and {13} the order sn. Slots {14}-{16} hold the real, final and
            // total price, {17}-{20} the result, message, client id and timestamp, {21} the
            // earnest, {22} the action, {23} the serial number and {24} pay_info as raw JSON.
            // Slots {25}-{29} hold the action, cash coupon, give, round and service figures.
            // is_pay is always written as false.
            var json = "{0}\"action\":\"say\",\"data\":{0}\"body\":{0}\"action\":\"{22}\",\"data\":{0}\"member\":{0}\"amount\":\"{2}\",\"id\":\"{3}\",\"sid\":\"{4}\",\"level_name\":\"{5}\",\"mobile\":\"{6}\",\"name\":\"{7}\",\"point\":\"{8}\",\"is_pay\":false{1},\"order\":{0}\"create_time\":\"{9}\",\"serial_number\":\"{23}\",\"pay_info\":{24},\"discount\":{0}\"action\":{25},\"cash_coupon\":{26},\"earnest\":{21},\"give\":{27},\"member\":{10},\"round\":{28},\"service\":{29},\"total\":{11},\"voucher\":{12}{1},\"status\":\"checked\",\"sn\":\"{13}\",\"real_price\":{14},\"final_price\":{15},\"total_price\":{16}{1}{1},\"result\":\"{17}\",\"result_msg\":\"{18}\",\"type\":\"\"{1},\"object\":{0}\"type\":\"client\",\"value\":\"{19}\"{1}{1},\"timestamp\":{20}{1}";

            var respondCheckOutDTO = new RespondCheckOutDTO();
            // These member fields start empty or zero and are filled only after InitOrder
            // succeeds, so failure replies sent before that point carry blank member data.
            double amount = 0;//会员余额
            string id = "";//会员ID
            string sid = "";//会员Sid
            string levelName = "";//等级名字
            string mobile = "";//手机号
            string name = "";//姓名
            double point = 0; //vip积分

            string orderId = "";
            // Filled only for Snack orders from the settled order's response. It is sent as
            // serial_number and is also the number AddSpeak announces.
            string lastOrderSn = "";//上次门店订单号

            string payInfo = "[]";//付款信息
            // Set to true only after the WeChat payment has been verified, and cleared again once
            // the checkout request succeeds. The catch block converts the payment to a deposit
            // only while it is true.
            bool isPay = false;//是否已经付款
            try
            {
                seatId = data.Data.Body.SeatId;
                // Snack orders are found by the message's Vcode rather than by seat, so the shared
                // seatId is blanked here. CheckoutParameters then submits an empty SeatId, and the
                // seat id is restored after the success reply.
                if (_industryType == IndustryType.Snack)
                {
                    seatId = "";
                    orderId = ArtmainService.GetOrderIdByVCode(data.Data.Body.Vcode);                    
                }

                if (_industryType == IndustryType.Hall)
                {
                    // Hall orders are looked up by seat. When no order is found, orderId stays
                    // empty, the card binding step is skipped and InitOrder receives only the seat
                    // id.
                    Tuple<string, string> tupleOrder = DataServiceHelper.GetOrderInfoBySeatId(seatId);
                    if (tupleOrder != null)
                    {
                        orderId = tupleOrder.Item1;
                    }
                }

                //绑定会员信息
                if (!string.IsNullOrEmpty(orderId) && type == "card")
                {
                    // Card checkout binds the message's member only when the order's Vcode has no
                    // member yet. A bind failure, whether thrown or returned, sends a FAIL reply
                    // and stops the checkout.
                    string vCodeMemberId = ArtmainService.GetMemberIdByVCode(data.Data.Body.Vcode);
                    if (string.IsNullOrEmpty(vCodeMemberId))
                    {
                        string memberError = "";
                        try
                        {
                            // Exceptions from BindMember are caught here and turned into the error
                            // text, so they produce the same FAIL reply instead of reaching the
                            // outer catch.
                            memberError = BindMember(data.Data.Body.member_id, orderId, seatId);
                        }
                        catch (Exception ex)
                        {
                            memberError = ex.Message;
                        }
                        if (!string.IsNullOrEmpty(memberError))
                        {
                            // Every early failure sends the same shape of reply: Result FAIL, a
                            // message, the member fields known so far and zero for every price.
                            WXSocketClient.Instance.Send(GetCheckoutRequestJson(json, new CheckoutRequestJson()
                            {
                                Amount = amount,
                                Id = id,
                                Sid = sid,
                                LevelName = levelName,
                                Mobile = mobile,
                                Name = name,
                                Point = point,
                                Result = "FAIL",
                                ResultMsg = string.Format("支付失败：{0}", memberError),
                                ClientId = data.Data.From.ClientId,
                                MemberDiscount = 0,
                                ChangePrice = 0,
                                VoucherDiscount = 0,
                                RealPrice = 0,
                                FinalPrice = 0,
                                TotalPrice = 0,
                                Sn = "",
                                OrderCreateTime = "",
                                Earnest = 0,
                                serial_number = lastOrderSn,
                                payInfo = payInfo,
                                ActionDiscount = 0,
                                CashCouponDiscount = 0,
                                GiveDiscount = 0,
                                RoundDiscount = 0,
                                ServicePrice = 0
                            }));

                            return false;
                        }
                    }
                }
                //初始化订单
                RespondCheckOutDTO respondCheckOutDTO0;
                // InitOrder loads the order's checkout data. Its DTO supplies the member details,
                // the final price compared against a WeChat payment and the order id used from
                // this point on.
                string init0 = InitOrder(orderId, seatId, out respondCheckOutDTO0);
                respondCheckOutDTO = respondCheckOutDTO0;
                // Checkout continues only when there is no init error and the DTO carries a
                // Member. An order that initialises without member data therefore also takes the
                // failure branch below.
                if (string.IsNullOrEmpty(init0) && respondCheckOutDTO != null && respondCheckOutDTO.Member != null)
                {
                    // Account and Point are parsed with double.Parse, so a non-numeric value
                    // throws into the outer catch, while a null value reads as 0.
                    amount = respondCheckOutDTO.Member.Account == null ? 0 : double.Parse(respondCheckOutDTO.Member.Account);
                    point = respondCheckOutDTO.Member.Point == null ? 0 : double.Parse(respondCheckOutDTO.Member.Point);
                    id = respondCheckOutDTO.Member.Id;
                    sid = respondCheckOutDTO.Member.Sid;
                    levelName = respondCheckOutDTO.Member.Level;
                    mobile = respondCheckOutDTO.Member.Mobile;
                    name = respondCheckOutDTO.Member.Name;

                    // The DTO's order id replaces the one found by seat or by Vcode.
                    orderId = respondCheckOutDTO.OrderId;
                }
                else
                {
                    // The failure message appends init0, which is empty when init succeeded but
                    // returned no member.
                    WXSocketClient.Instance.Send(GetCheckoutRequestJson(json, new CheckoutRequestJson()
                    {
                        Amount = amount,
                        Id = id,
                        Sid = sid,
                        LevelName = levelName,
                        Mobile = mobile,
                        Name = name,
                        Point = point,
                        Result = "FAIL",
                        ResultMsg = string.Format("支付失败：{0}", init0),
                        ClientId = data.Data.From.ClientId,
                        MemberDiscount = 0,
                        ChangePrice = 0,
                        VoucherDiscount = 0,
                        RealPrice = 0,
                        FinalPrice = 0,
                        TotalPrice = 0,
                        Sn = "",
                        OrderCreateTime = "",
                        Earnest = 0,
                        serial_number = lastOrderSn,
                        payInfo = payInfo,
                        ActionDiscount = 0,
                        CashCouponDiscount = 0,
                        GiveDiscount = 0,
                        RoundDiscount = 0,
                        ServicePrice = 0
                    }));

                    return false;
                }

                //构建支付参数数据
                RequestCheckOutSubmitDTO requestCheckOutSubmitDTO;

                // Builds the submit DTO from the init data and the shared seatId field.
                if (!CheckoutParameters(type, isUseMember, IsUseVoucher, respondCheckOutDTO, out requestCheckOutSubmitDTO))
                {
                    return false;
                }

                isPay = false;

                //微信支付检查是否已完成支付
                if (type == "wxpay")
                {
                    //判断微信支付是否已经成功
                    string formatUrlPath = checkWxpayUrl;
                    // The query URL uses the configured cloud address, or a built-in default when
                    // CloudIp is empty, together with the token, the device GUID and the WeChat
                    // order number.
                    string urlPath = string.Format(
                       formatUrlPath,
                       string.IsNullOrEmpty(GlobalConfig.Instance.CloudIp) ? "https://api.cloudservice.example" : GlobalConfig.Instance.CloudIp,
                       SystemValue.Token,
                       ConfigManager.Instance.Config.GUID,
                       data.Data.Body.wx_order_no);
                    // A second copy of the URL, with the token replaced by asterisks, is the one
                    // written to the log.
                    string logUrlPath = string.Format(
                       formatUrlPath,
                       string.IsNullOrEmpty(GlobalConfig.Instance.CloudIp) ? "https://api.cloudservice.example" : GlobalConfig.Instance.CloudIp,
                       "***",
                       ConfigManager.Instance.Config.GUID,
                       data.Data.Body.wx_order_no);

                    JObject returnJObject = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(urlPath, "", 0);
                    SysLogsManager.Instance.AddLogs(string.Format("微信支付查询支付成功请求Api：{0}", logUrlPath));
                    // The first check fails when there is no response, when result is false, or
                    // when data is present with a status other than SUCCESS; a true result with no
                    // data passes. A failed first check waits two seconds and queries once more,
                    // so the client gets FAIL only after both checks miss.
                    if (returnJObject == null || (returnJObject != null && !(bool)returnJObject["result"]) || (returnJObject != null && (bool)returnJObject["result"] && returnJObject["data"] != null && returnJObject["data"]["status"].ToString() != "SUCCESS"))
                    {
                        Thread.Sleep(2000);
                        returnJObject = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(urlPath, "", 0);
                        if (returnJObject == null || !(bool)returnJObject["result"] ||
                            (returnJObject["data"] != null && returnJObject["data"]["status"].ToString() != "SUCCESS"))
                        {
                            // On the second miss, the raw response is logged, with a null response
                            // written as an empty string, and FAIL is returned without changing
                            // the order.
                            SysLogsManager.Instance.AddLogs(string.Format("小程序wxpay支付返回数据:{0}", Convert.ToString(returnJObject)));                          
                            WXSocketClient.Instance.Send(GetCheckoutRequestJson(json, new CheckoutRequestJson()
                            {
                                Amount = amount,
                                Id = id,
                                Sid = sid,
                                LevelName = levelName,
                                Mobile = mobile,
                                Name = name,
                                Point = point,
                                Result = "FAIL",
                                ResultMsg = "支付失败,未获取到支付成功信息！",
                                ClientId = data.Data.From.ClientId,
                                MemberDiscount = 0,
                                ChangePrice = 0,
                                VoucherDiscount = 0,
                                RealPrice = 0,
                                FinalPrice = 0,
                                TotalPrice = 0,
                                Sn = "",
                                OrderCreateTime = "",
                                Earnest = 0,
                                serial_number = lastOrderSn,
                                payInfo = payInfo,
                                ActionDiscount = 0,
                                CashCouponDiscount = 0,
                                GiveDiscount = 0,
                                RoundDiscount = 0,
                                ServicePrice = 0
                            }));

                            return false;
                        }
                    }

                    // Compares the final price from init with the paid amount, each formatted as
                    // text with two decimals. So 25.5 and 25.50 match, while 25.5 and 25.49 do
                    // not. A value that cannot be parsed counts as 0.
                    if ((bool)returnJObject["result"] && returnJObject["data"] != null && returnJObject["data"]["amount"] != null)
                    {
                        double finalPrice = 0d;
                        double payPrice = 0d;

                        double.TryParse(respondCheckOutDTO.Discount.FinalPrice, out finalPrice);
                        double.TryParse(returnJObject["data"]["amount"].ToString(), out payPrice);
                        if (finalPrice.ToString("0.00") != payPrice.ToString("0.00"))
                        {
                            string errorMeg = string.Empty;
                            //支付金额做订金
                            JObject returnDepositObject = SetWeimodToDeposit(orderId, type, payPrice);
                            if (returnDepositObject != null && (bool)returnDepositObject["result"])
                            {
                                errorMeg = string.Format("结账失败:订单:{0}支付金额与订单金额不一致,支付金额已做订金,支付金额数据：{1}，初始化数据：{2}", orderId, returnJObject.ToString(), returnJObject.ToString());
                            }
                            else
                            {
                                errorMeg = string.Format("结账失败:订单:{0}支付金额做订金操作失败:{1}", orderId, returnDepositObject["msg"]);
                            }
                            SysLogsManager.Instance.AddLogs(errorMeg);
                            WXSocketClient.Instance.Send(GetCheckoutRequestJson(json, new CheckoutRequestJson()
                            {
                                Amount = amount,
                                Id = id,
                                Sid = sid,
                                LevelName = levelName,
                                Mobile = mobile,
                                Name = name,
                                Point = point,
                                Result = "FAIL",
                                ResultMsg = errorMeg,
                                ClientId = data.Data.From.ClientId,
                                MemberDiscount = 0,
                                ChangePrice = 0,
                                VoucherDiscount = 0,
                                RealPrice = 0,
                                FinalPrice = 0,
                                TotalPrice = 0,
                                Sn = "",
                                OrderCreateTime = "",
                                Earnest = 0,
                                serial_number = lastOrderSn,
                                payInfo = payInfo,
                                ActionDiscount = 0,
                                CashCouponDiscount = 0,
                                GiveDiscount = 0,
                                RoundDiscount = 0,
                                ServicePrice = 0
                            }));

                            return false;
                        }
                    }
                    // Reached once the payment is verified, or when the query response had no
                    // amount to compare.
                    isPay = true;
                }

                //发送结账信息
                var param = JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToString(requestCheckOutSubmitDTO);
                if (ConfigManager.Instance.Config.IsDebugMode)
                {
                    SysLogsManager.Instance.AddLogs(string.Format("小程序支付参数数据:{0}", param));
                }


                // Submits the checkout to the industry's checkout URL; a false result fails the
                // request.
                JObject jObject = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(_checkoutUrl, param, 0);
                if (!(bool)jObject["result"])
                {
                    string error = jObject["msg"].ToString();
                    // For WeChat payments, a refused checkout converts the money into a deposit.
                    // This uses the amount reported in the client's message, not the amount from
                    // the payment query.
                    if (data != null && data.Data != null && data.Data.Body != null && type == "wxpay" && respondCheckOutDTO != null)
                    {
                        JObject returnDepositObject = SetWeimodToDeposit(orderId, type, data.Data.Body.amount);
                        if (returnDepositObject != null && (bool)returnDepositObject["result"])
                        {
                            error = string.Format("结账失败:{0},支付金额已做订金", error);
                        }
                        else
                        {
                            error = string.Format("结账失败:{0},支付金额做订金操作失败:{1}", error, returnDepositObject["msg"]);
                        }
                    }

                    // The order id and the final error text are logged before the FAIL reply is
                    // sent.
                    SysLogsManager.Instance.AddLogs(string.Format("订单:{0},{1}", orderId, error));

                    WXSocketClient.Instance.Send(GetCheckoutRequestJson(json, new CheckoutRequestJson()
                    {
                        Amount = amount,
                        Id = id,
                        Sid = sid,
                        LevelName = levelName,
                        Mobile = mobile,
                        Name = name,
                        Point = point,
                        Result = "FAIL",
                        ResultMsg = error,
                        ClientId = data.Data.From.ClientId,
                        MemberDiscount = 0,
                        ChangePrice = 0,
                        VoucherDiscount = 0,
                        RealPrice = 0,
                        FinalPrice = 0,
                        TotalPrice = 0,
                        Sn = "",
                        OrderCreateTime = "",
                        Earnest = 0,
                        serial_number = lastOrderSn,
                        payInfo = payInfo,
                        ActionDiscount = 0,
                        CashCouponDiscount = 0,
                        GiveDiscount = 0,
                        RoundDiscount = 0,
                        ServicePrice = 0
                    }));

                    return false;
                }
                // Cleared once the server has accepted the checkout, so an exception in the steps
                // below does not also record the payment as a deposit.
                isPay = false;
                param = string.Format(
                    "order_id={0}",
                    orderId);
                // Re-reads the settled order to fill the prices and discounts of the success
                // reply. The sn and the creation time come from the local database through
                // GetOrderInfoById.
                JObject resultData = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(_getOrderInfoUrl, param, 0);
                Tuple<string, string> orderInfo = DataServiceHelper.GetOrderInfoById(orderId); //获取订单相关信息
                if (_industryType == IndustryType.Snack) //快餐获取订单流水小票号
                {
                    // Snack replies also carry the serial number. A missing or unexpected field is
                    // ignored, and lastOrderSn stays empty.
                    if (resultData["data"].Any() && resultData["data"]["order"].Any())
                    {
                        try
                        {
                            lastOrderSn = resultData["data"]["order"]["serial_number"].ToString();
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
                // InitCheckoutRequestJson supplies the balance, the points and every price figure
                // from the response. The member's identity comes from the init data gathered
                // earlier.
                CheckoutRequestJson checkoutRequestJson = InitCheckoutRequestJson(resultData);
                checkoutRequestJson.Id = id;
                checkoutRequestJson.Sid = sid;
                checkoutRequestJson.LevelName = levelName;
                checkoutRequestJson.Mobile = mobile;
                checkoutRequestJson.Name = name;
                checkoutRequestJson.Result = "SUCCESS";
                checkoutRequestJson.ResultMsg = "结账成功";
                checkoutRequestJson.ClientId = data.Data.From.ClientId;
                checkoutRequestJson.Sn = orderInfo.Item1;
                // The stored creation time is reformatted to yyyy-MM-dd HH:mm:ss, and an empty
                // value is sent as empty text.
                checkoutRequestJson.OrderCreateTime = string.IsNullOrEmpty(orderInfo.Item2) ? "" : DateTime.Parse(orderInfo.Item2).ToString("yyyy-MM-dd HH:mm:ss");
                checkoutRequestJson.serial_number = lastOrderSn;
                // The success reply is sent before printing, clearing the seat and the voice
                // alert. An exception in those later steps therefore reaches the catch after the
                // client has already received SUCCESS.
                WXSocketClient.Instance.Send(GetCheckoutRequestJson(json, checkoutRequestJson));

                if (_industryType == IndustryType.Snack)
                {
                    // Restores the seat id blanked earlier, so AddSpeak and later checkouts see
                    // the message's seat.
                    seatId = data.Data.Body.SeatId;
                    param = string.Format("action=seat_order&order_id={0}&is_print={1}", orderId, false);
                    // Asks the printer manager to print the order, with is_print formatted from
                    // false. The response is not read.
                    JObject printerJobject = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.CPrintersManagerCallPrint, param, 0);
                }
                _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                if (_industryType == IndustryType.Hall)
                {
                    // Hall orders clear their seat automatically. Both orderId and SeatId must be
                    // numeric, because int.Parse throws otherwise.
                    SeatService.AutoCleanDesk(int.Parse(orderId), int.Parse(data.Data.Body.SeatId));//自动清台
                    _eventAggregator.GetEvent<RefreshSeatEvent>().Publish(true);
                }
                // The voice alert runs on its own background task and does not delay the return.
                // After it, the order is pushed through CommonServices.PhpOperateLogSync.
                AddSpeak(seatId, orderId, lastOrderSn);
                //推送门店订单信息
                CommonServices.PhpOperateLogSync(orderId);
                return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged. If a WeChat payment was verified but checkout had not
                // yet accepted it, the amount reported by the client is recorded as a deposit.
                SysLogsManager.Instance.AddError(ex, "小程序结账异常", "");
                string error = ex.Message;
                if (data != null && data.Data != null && data.Data.Body != null && type == "wxpay" && isPay)
                {
                    JObject returnDepositObject = SetWeimodToDeposit(orderId, type, data.Data.Body.amount);
                    if (returnDepositObject != null && (bool)returnDepositObject["result"])
                    {
                        error = string.Format("结账发生异常:{0},支付金额已做订金", error);
                    }
                    else
                    {
                        // When the deposit response is null, null is written in place of its msg.
                        error = string.Format("结账发生异常:{0},支付金额做订金操作失败:{1}", error, returnDepositObject != null ? returnDepositObject["msg"] : null);
                    }
                }
                // The exception reply leaves out the member details and sends blank values
                // instead.
                WXSocketClient.Instance.Send(GetCheckoutRequestJson(json, new CheckoutRequestJson()
                {
                    Amount = 0,
                    Id = "",
                    Sid = "",
                    LevelName = "",
                    Mobile = "",
                    Name = "",
                    Point = 0,
                    Result = "FAIL",
                    ResultMsg = error,
                    ClientId = data.Data.From.ClientId,
                    MemberDiscount = 0,
                    ChangePrice = 0,
                    VoucherDiscount = 0,
                    RealPrice = 0,
                    FinalPrice = 0,
                    TotalPrice = 0,
                    Sn = "",
                    OrderCreateTime = "",
                    Earnest = 0,
                    serial_number = lastOrderSn,
                    payInfo = payInfo,
                    ActionDiscount = 0,
                    CashCouponDiscount = 0,
                    GiveDiscount = 0,
                    RoundDiscount = 0,
                    ServicePrice = 0
                }));
                return false;
            }
        }

        /// <summary>
        /// 增加快餐订单
        /// </summary>
        /// <param name="data">微信信息</param>
        /// <returns>返回结果</returns>
        public string AddSnackOrder(WXMsgModel data)
        {
            // The slots here differ from the other replies: {2} is the client id, {3} the
            // timestamp, {4} the unquoted order data JSON, {5} the result and {6} the message.
            var json = "{0}\"action\":\"say\",\"data\":{0}\"body\":{0}\"action\":\"client_to_snack_to_order\",\"data\":{4},\"result\":\"{5}\",\"result_msg\":\"{6}\",\"type\":\"\"{1},\"object\":{0}\"type\":\"client\",\"value\":\"{2}\"{1}{1},\"timestamp\":{3}{1}";
            try
            {
                // An empty or null goods list sets is_checkout to 1, and a non-empty list sends 0.
                int isCheckout = 0;//0：提交并结账 1：提交
                if (data.Data.Body.GoodsList == null || !data.Data.Body.GoodsList.Any())
                {
                    isCheckout = 1;
                }
                // The goods are serialized and URL-escaped. Vcode is sent unescaped, and is_print
                // is always 1.
                var param = string.Format("seat_id={0}&is_checkout={1}&goods={2}&&vcode={3}&is_print={4}", data.Data.Body.SeatId,
                    isCheckout, Uri.EscapeDataString(JsonConvert.SerializeObject(data.Data.Body.GoodsList)), data.Data.Body.Vcode,1);
                JObject returnJObject = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(_addOrderUrl, param, 0);
                // A refused order is logged with the full response and the parameters, and is
                // answered with an empty OrderGoodData as its data.
                if (!(bool)returnJObject["result"])
                {
                    SysLogsManager.Instance.AddLogs(string.Format("快餐小程序下单失败:{0},param:{1}", returnJObject.ToString(), param));
                    var error = returnJObject["msg"].ToString();
                    if(string.IsNullOrEmpty(error))
                    {
                        error = "下单失败,请稍后重试";
                    }
                    return string.Format(json, "{", "}", data.Data.From.ClientId, DatetimeHelper.GetTimeStamp(DateTime.Now), 
                    JsonConvert.SerializeObject(new OrderGoodData()), "FAIL", error);
                }
                // The server reports the order id, the member and voucher already on the order,
                // and whether the order is cancelled or done. A missing field throws into the
                // catch.
                string orderId = returnJObject["data"]["order_id"].ToString();
                string memberId = returnJObject["data"]["member_id"].ToString();
                string voucherSn = returnJObject["data"]["voucher_sn"].ToString();
                bool isCancel = (bool)returnJObject["data"]["is_cancel"];
                bool isDone = (bool)returnJObject["data"]["is_done"];

                //1.1绑定会员信息并初始化订单
                if (!isCancel && !isDone)
                {
                    
                    // Binding and init run only for an order that is neither cancelled nor done.
                    // The member is bound only when a real id is given and it differs from the
                    // bound one. The returned bind error text is not used here.
                    if (!string.IsNullOrEmpty(data.Data.Body.member_id) && data.Data.Body.member_id != "0" && memberId != data.Data.Body.member_id)
                    {
                        //绑定会员信息
                        string memberError = BindMember(data.Data.Body.member_id, orderId, data.Data.Body.SeatId);
                    }
                    //1.2绑定优惠券信息并初始化订单
                    if (!string.IsNullOrEmpty(data.Data.Body.voucher_sn) && data.Data.Body.voucher_sn != "0" && voucherSn != data.Data.Body.voucher_sn)
                    {
                        //绑定优惠券信息
                        string voucherError = BindVoucher(data.Data.Body.voucher_sn, orderId, data.Data.Body.SeatId);
                    }
                    else
                    {
                        //取消优惠券绑定
                        CancelVoucher(orderId, "");
                    }

                    //初始化订单
                    RespondCheckOutDTO respondCheckOutDTO;
                    // InitOrder is called with the order id and an empty seat id. An init error
                    // returns FAIL with empty data.
                    string initError = InitOrder(orderId, "", out respondCheckOutDTO);
                    if (!string.IsNullOrEmpty(initError))
                    {
                        return string.Format(json, "{", "}", data.Data.From.ClientId, DatetimeHelper.GetTimeStamp(DateTime.Now), 
                        JsonConvert.SerializeObject(new OrderGoodData()), "FAIL", initError);
                    }
                }
                //获取菜品订单
                param = string.Format("order_id={0}", orderId);
                // For cancelled or done orders, this fetch runs directly without binding or init.
                JObject jObject = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(_getOrderInfoUrl, param, 0);
                string result = "SUCCESS";
                string msg = "";
                if (!(bool)jObject["result"])
                {
                    result = "FAIL";
                    msg = jObject["msg"].ToString();
                    // An empty server message is replaced by a fixed fallback text.
                    if(string.IsNullOrEmpty(msg))
                    {
                        msg = "获取订单详细失败";
                    }
                }
                return string.Format(json, "{", "}", data.Data.From.ClientId, DatetimeHelper.GetTimeStamp(DateTime.Now), 
                jObject["data"].ToString().Replace(" ", "").Replace("\r\n", ""), result, msg);
            }
            catch (Exception ex)
            {
                // The catch replies with an OrderGoodData whose list and nested objects are all
                // created empty, so every field is present in the reply rather than null.
                SysLogsManager.Instance.AddLogs(ex, "小程序开餐下单");
                var error = ex.Message;
                if(string.IsNullOrEmpty(error))
                {
                    error = "下单失败，请重新下单";
                }
                return string.Format(json, "{", "}", data.Data.From.ClientId, DatetimeHelper.GetTimeStamp(DateTime.Now),
                    JsonConvert.SerializeObject(new OrderGoodData() { GoodsList= new List<OrderGoodList>(), Member = new MemberInfo(), Order = new OrderInfo(), Voucher = new Voucher() }),
                    "FAIL", error);
            }
        }
        #region 自定义函数
        /// <summary>
        ///  绑定会员信息并初始化订单
        /// </summary>
        /// <param name="memberId">会员ID</param>
        /// <param name="orderId">订单ID</param>
        /// <returns>返回结果</returns>
        private string BindMember(string memberId, string orderId, string seatId)
        {

            // Returns an empty string on success and an error text otherwise; callers treat an
            // empty string as success.
            string error = "";

            //根据会员ID查询会员
            var memberParam = string.Format("id={0}", memberId);
            // Looks up the member by id first, because the binding call needs a keyword: the
            // member's sid, or the mobile number when sid is empty.
            JObject memberJObject = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(_searchMemberUrl, memberParam, 0);

            // When the lookup result is false, nothing is bound and error stays empty.
            if ((bool)memberJObject["result"])
            {
                if (memberJObject != null)
                {
                    memberId = memberJObject["data"]["sid"].ToString();
                    if (string.IsNullOrEmpty(memberId))
                    {
                        memberId = memberJObject["data"]["mobile"].ToString();
                    }
                }
                if (!string.IsNullOrEmpty(memberId))
                {
                    //绑定会员信息
                    RequestSearchMemberDTO requestSearchMemberDto = new RequestSearchMemberDTO() { KeyWord = memberId, OrderId = orderId, SeatId = seatId };

                    RespondSearchMemberDTO respondSearchMemberDTO = new RespondSearchMemberDTO();
                    string result1 = string.Empty;
                    bool success = false;
                    // Excute sends the keyword, order id and seat id to the member relation URL
                    // and maps the response. Only success and error are used afterwards.
                    var respondCheckOutDTOViewModel = ClientService.ExcuteExtenssion.Excute<RequestSearchMemberDTO, RespondSearchMemberDTO, DtoMapDtoModel.RespondSearchMemberDTOViewModel>(requestSearchMemberDto, requestSearchMemberDto, respondSearchMemberDTO, this._relationMemberUrl, out success, out error, out result1);

                    // The server's order-not-found message is replaced by a prompt to order dishes
                    // first. An empty error after a failed call gets a generic bind-failure text.
                    if (!success || !string.IsNullOrEmpty(error))
                    {
                        if (error == "订单不存在")
                        {
                            error = "还没有已下单的菜品哟，请先点菜吧！";
                        }
                        if (string.IsNullOrEmpty(error))
                        {
                            error = "绑定会员信息失败！";
                        }
                    }
                }
            }
            return error;
        }

        /// <summary>
        /// 绑定优惠券信息
        /// </summary>
        /// <param name="voucherSn">优惠券编号</param>
        /// <param name="orderId">订单ID</param>
        /// <returns>返回结果</returns>
        private string BindVoucher(string voucherSn, string orderId, string seatId)
        {
            // The voucher keyword is sent with whatever ids the caller has: GetOrderInfo passes
            // only the seat, while AddSnackOrder passes the order id and the message's seat.
            RequestSearchVoucherDTO requestScreenCheckoutOnSearchVoucherDTO = new RequestSearchVoucherDTO()
            {
                KeyWord = voucherSn,
                SeatId = seatId,
                OrderId = orderId
            };

            RespondSearchVoucherDTO respondScreenCheckoutOnSearchVoucherDTO = new RespondSearchVoucherDTO();
            string error;
            bool success;
            var respondScreenCheckoutOnSearchVoucherDTOViewModel = ClientService.ExcuteExtenssion.Excute
                <RequestSearchVoucherDTO, RespondSearchVoucherDTO, DtoMapDtoModel.RespondSearchVoucherDTOViewModel>
                (requestScreenCheckoutOnSearchVoucherDTO, requestScreenCheckoutOnSearchVoucherDTO, respondScreenCheckoutOnSearchVoucherDTO, this._searchVoucherUrl, out success, out error);

            // Errors are mapped in the same way as in BindMember, and an empty return means
            // success.
            if (!success || !string.IsNullOrEmpty(error))
            {
                if (error == "订单不存在")
                {
                    error = "还没有已下单的菜品哟，请先点菜吧！";
                }
                if (string.IsNullOrEmpty(error))
                {
                    error = "绑定优惠券信息失败！";
                }
            }
            return error;
        }

        /// <summary>
        /// 初始化订单
        /// </summary>
        /// <param name="orderId">订单ID</param>
        /// <param name="seatId">餐位ID</param>
        /// <param name="respondCheckOutDTO">返回初始化数据</param>
        /// <returns>返回错误信息</returns>
        private string InitOrder(string orderId, string seatId, out RespondCheckOutDTO respondCheckOutDTO)
        {
            respondCheckOutDTO = new RespondCheckOutDTO();
            // One of the two ids may be empty: GetOrderInfo sends only the seat, AddSnackOrder
            // only the order, and CheckoutSubmit sends whichever ids it found.
            string param = string.Format("order_id={0}&seat_id={1}", orderId, seatId);
            JObject jObject = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(_initOrderUrl, param, 0);          
            string error = null;
            // The helper reads the response into the DTO and reports an error. Failure or a null
            // DTO always yields a non-empty error: order-not-found is rewritten, and a generic
            // fallback covers an empty message. On success, error starts as null, which callers
            // test with IsNullOrEmpty.
            if (!JsonConvertTool.SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult<RespondCheckOutDTO>(jObject, out respondCheckOutDTO, out error) || respondCheckOutDTO == null)
            {
                if (error == "订单不存在")
                {
                    error = "还没有已下单的菜品哟，请先点菜吧！";
                }
                if (string.IsNullOrEmpty(error))
                {
                    error = "初始化订单失败！";
                }
            }
            return error;
        }

        /// <summary>
        /// 检查支付参数，并构建参数数据
        /// </summary>
        /// <param name="type">支付类型</param>
        /// <param name="isUseMember">是否使用会员信息</param>
        /// <param name="IsUseVoucher">是否使用优惠券或者礼品券</param>
        /// <param name="respondCheckOutDTO">初始化结账返回数据</param>
        /// <param name="requestCheckOutSubmitDTO">支付参数</param>
        /// <returns>返回结果成功失败</returns>
        private bool CheckoutParameters(string type, bool isUseMember, bool IsUseVoucher, RespondCheckOutDTO respondCheckOutDTO, out RequestCheckOutSubmitDTO requestCheckOutSubmitDTO)
        {
            //结账提交的数据
            requestCheckOutSubmitDTO = new RequestCheckOutSubmitDTO()
            {
                CheckType = type,
                RealPrice = respondCheckOutDTO.Discount.RealPrice,
                CustomPayId = "0",
                Invoice = "0",
                WipePrice = "0",
                SeatId = seatId,
                OrderId = respondCheckOutDTO.OrderId,
                ClearSeat = "0",
                OrderFrom = "pc",
            };

            //折扣信息的取值
            StringBuilder sbDiscountData = new StringBuilder("[");

            var discount = sbDiscountData.ToString().TrimEnd(',') + "]";
            if (discount.Length < 4)
            {
                discount = "";
            }
            // Member use is flagged T for every card payment and for WeChat payments with a
            // member, and the server flags are the strings T and F. The submit DTO above takes
            // SeatId from the shared seatId field, which is blank for Snack checkouts, and takes
            // RealPrice from the init discount.
            if (type == "card" || isUseMember)
            {
                requestCheckOutSubmitDTO.IsUseMember = "T";
            }
            else
            {
                requestCheckOutSubmitDTO.IsUseMember = "F";
            }
            // Privilege beans and cash coupons are always sent as not used.
            requestCheckOutSubmitDTO.IsUsePrivilegeBeans = "F";
            requestCheckOutSubmitDTO.IsUseCashCoupon = "F";
           
            if (IsUseVoucher)
            {
                requestCheckOutSubmitDTO.IsUseVoucher = "T";
            }
            else
            {
                requestCheckOutSubmitDTO.IsUseVoucher = "F";
            }
            return true;
        }

        /// <summary>
        /// 获取微信返回信息
        /// </summary>
        /// <param name="json">格式json</param>
        /// <param name="jsonData">返回数据</param>
        /// <returns>返回结果</returns>
        private string GetCheckoutRequestJson(string json, CheckoutRequestJson jsonData)
        {
            // Fills the template in slot order: the braces, then the member fields, prices,
            // result, client id and a fresh timestamp, then the earnest, the checkout action, the
            // serial number and pay info with spaces and line breaks removed, and finally the five
            // extra discount figures. Numbers use the current culture's default double format.
            json = string.Format(json, "{", "}",
                jsonData.Amount,
                jsonData.Id,
                jsonData.Sid,
                jsonData.LevelName,
                jsonData.Mobile,
                jsonData.Name,
                jsonData.Point,
                jsonData.OrderCreateTime,
                jsonData.MemberDiscount,
                jsonData.ChangePrice,
                jsonData.VoucherDiscount,
                jsonData.Sn,
                jsonData.RealPrice,
                jsonData.FinalPrice,
                jsonData.TotalPrice,
                jsonData.Result,
                jsonData.ResultMsg,
                jsonData.ClientId,
                DatetimeHelper.GetTimeStamp(DateTime.Now),
                jsonData.Earnest,
                this._checkoutAction,//客户端发送是的命令
                jsonData.serial_number,
                string.IsNullOrEmpty(jsonData.payInfo) ? "" : jsonData.payInfo.Replace(" ", "").Replace("\r\n", ""),
                jsonData.ActionDiscount,
                jsonData.CashCouponDiscount,
                jsonData.GiveDiscount,
                jsonData.RoundDiscount,
                jsonData.ServicePrice);
            return json;
        }

        /// <summary>
        /// 构建返回json数据
        /// </summary>
        /// <param name="jObject">结账后返回的json</param>
        /// <returns>返回拼接的josn字符串</returns>
        private CheckoutRequestJson InitCheckoutRequestJson(JObject jObject)
        {
            // Balance and points are read only when data.member has at least one child. JToken.Any
            // enumerates children, so an empty object leaves both values at 0.
            double amount = 0;
            double point = 0;

            if (jObject["data"].Any() && jObject["data"]["member"].Any())
            {
                double.TryParse(jObject["data"]["member"]["amount"].ToString(), out amount);
                double.TryParse(jObject["data"]["member"]["point"].ToString(), out point);
            }

            double memberDiscount = 0;
            double changeDiscount = 0;
            double serviceDiscount = 0;
            double voucherDiscount = 0;
            double actionDiscount = 0;
            double cashCouponDiscount = 0;
            double giveDiscount = 0;
            double roundDiscount = 0;
            double realPrice = 0;
            double finalPrice = 0;
            double totalPrice = 0;
            double earnest = 0;
            string payInfo = "[]";
            // Prices and discounts come from data.order. Member, voucher and earnest are read
            // directly, while action, cash coupon, give, round and service are optional and
            // checked for null first. A failed parse leaves a value at 0.
            if (jObject["data"].Any() && jObject["data"]["order"].Any())
            {
                if (jObject["data"]["order"]["discount"].Any())
                {
                    double.TryParse(jObject["data"]["order"]["discount"]["member"].ToString(), out memberDiscount);
                    double.TryParse(jObject["data"]["order"]["discount"]["voucher"].ToString(), out voucherDiscount);                   
                    double.TryParse(jObject["data"]["order"]["discount"]["earnest"].ToString(), out earnest);
                    //开始收费活动
                    if(jObject["data"]["order"]["discount"]["action"] != null)
                    {
                        double.TryParse(jObject["data"]["order"]["discount"]["action"].ToString(), out actionDiscount);
                    }
                    //现金券
                    if(jObject["data"]["order"]["discount"]["cash_coupon"] != null)
                    {
                        double.TryParse(jObject["data"]["order"]["discount"]["cash_coupon"].ToString(), out cashCouponDiscount);    
                    }
                    if (jObject["data"]["order"]["discount"]["give"] != null)
                    {
                        double.TryParse(jObject["data"]["order"]["discount"]["give"].ToString(), out giveDiscount);
                    }
                    if (jObject["data"]["order"]["discount"]["round"] != null)
                    {
                        double.TryParse(jObject["data"]["order"]["discount"]["round"].ToString(), out roundDiscount);
                    }
                    if (jObject["data"]["order"]["discount"]["service"] != null)
                    {
                        double.TryParse(jObject["data"]["order"]["discount"]["service"].ToString(), out serviceDiscount);
                    }                
                }
                double.TryParse(jObject["data"]["order"]["total_price"].ToString(), out totalPrice);
                double.TryParse(jObject["data"]["order"]["final_price"].ToString(), out finalPrice);
                double.TryParse(jObject["data"]["order"]["real_price"].ToString(), out realPrice);
                // ChangePrice is the sum of six discounts and leaves out service and earnest. For
                // example, member 5, voucher 10 and round 0.3, with the rest at 0, give 15.3.
                changeDiscount = memberDiscount + giveDiscount + roundDiscount + cashCouponDiscount +  actionDiscount + voucherDiscount;
                try
                {
                    // pay_info is copied as JSON text. If it is missing, the ToString call throws
                    // and the value falls back to an empty array.
                    payInfo = jObject["data"]["order"]["pay_info"].ToString();
                }
                catch (Exception ex)
                {
                    payInfo = "[]";
                }                
            }
            // Identity, result, client id, sn, time and serial number are left for the caller to
            // set.
            return new CheckoutRequestJson()
            {
                Amount = amount,
                Point = point,
                MemberDiscount = memberDiscount,
                ChangePrice = changeDiscount,
                VoucherDiscount = voucherDiscount,
                RealPrice = realPrice,
                FinalPrice = finalPrice,
                TotalPrice = totalPrice,
                Earnest = earnest,
                payInfo = payInfo,
                ActionDiscount = actionDiscount,
                GiveDiscount = giveDiscount,
                RoundDiscount = roundDiscount,
                CashCouponDiscount = cashCouponDiscount,
                ServicePrice = serviceDiscount
            };
        }

        /// <summary>
        /// 支付金额做订金
        /// </summary>
        /// <param name="orderId">订单id</param>
        /// <param name="payType">支付方式</param>
        /// <param name="price">支付价格</param>
        /// <returns>返回返回结果</returns>
        private JObject SetWeimodToDeposit(string orderId, string payType, double price)
        {
            // order_type follows SystemValue.IsSnackUser rather than the industry type set in
            // Init. The price is formatted with the current culture.
            var param = string.Format("order_id={0}&pay_type={1}&value={2}&order_type={3}",               
               orderId, payType, price, SystemValue.IsSnackUser ? "c_snacks" :"seat_order");
            // Returns the raw response, which callers check for null before reading result and
            // msg.
            JObject returnDepositObject = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(
                string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "ScreenMain/setWeimodToDeposit"), param, 0);
            return returnDepositObject;
        }

        /// <summary>
        /// 添加语音播报数据
        /// </summary>
        /// <param name="seatId">桌台ID</param>
        /// <param name="orderId">订单ID</param>
        /// <param name="no">流水号</param>
        private void AddSpeak(string seatId, string orderId, string no)
        {
            // Runs in the background, so the checkout path is not held up by the database write or
            // by speech. Exceptions are logged and dropped.
            System.Reactive.Linq.Observable.Start(() => {
                    try
                    {
                        string content = "";

                        string call = "";
                        // Hall alerts name the seat using the second item of the seat's order
                        // lookup. When no order is found, nothing is announced.
                        if (_industryType == IndustryType.Hall)
                        {
                            Tuple<string, string> tupleOrder = DataServiceHelper.GetOrderInfoBySeatId(seatId);
                            if (tupleOrder != null)
                            {
                                content = string.Format("{0}号餐桌支付成功", tupleOrder.Item2);
                                call = "seat_alert";
                            }
                            else
                                return;
                        }

                        // Snack alerts need the serial number; without one, content stays empty
                        // and the method returns.
                        if (_industryType == IndustryType.Snack && !string.IsNullOrEmpty(no))
                        {
                            content = string.Format("流水号{0}号支付成功", no);
                            call = "snack_alert";
                        }

                        if (string.IsNullOrEmpty(content))
                        {
                            return;
                        }

                        // Stores the alert as a call record first, and speech plays only when a
                        // positive record id comes back.
                        var lngid = DataServiceHelper.AddCallMsg(new CallRecords()
                        {
                            SeatId = seatId,
                            Action = call,
                            Content = content,
                            Type = "",
                            OrderId = orderId
                        }, 0);

                        if (lngid > 0)
                        {
                            //播报语音
                            SpeechHandle.Speek(content);
                        }
                    }
                    catch (Exception ex)
                    {
                        SysLogsManager.Instance.AddLogs(ex, "小程序下单（语音播报）");
                        return;
                    }                
            });
        }

        /// <summary>
        /// 取消优惠券信息
        /// </summary>
        /// <param name="orderId">订单ID</param>
        private void CancelVoucher(string orderId, string seatId)
        {
            // Sends a cancel-voucher request for the order or the seat. Its success flag, its
            // error and any exception are all ignored, so callers never learn whether it worked.
            try
            {
                RequestCancelMemberOrVoulerDTO requestCancelMemberOrVoulerDTO = new RequestCancelMemberOrVoulerDTO()
                {
                    OrderId = orderId,
                    SeatId = seatId
                };

                string error;
                bool success;
                RespondScreenCheckoutOnUsePrivilegeDTO respondScreenCheckoutOnUsePrivilegeDTO = new RespondScreenCheckoutOnUsePrivilegeDTO();
                var respondCheckOutDTOViewModel = ClientService.ExcuteExtenssion.Excute<RequestCancelMemberOrVoulerDTO, RespondScreenCheckoutOnUsePrivilegeDTO,
                    DtoMapDtoModel.RespondScreenCheckoutOnUsePrivilegeDTOViewModel>(requestCancelMemberOrVoulerDTO,
                    requestCancelMemberOrVoulerDTO, respondScreenCheckoutOnUsePrivilegeDTO, this._cancelVoucherUrl, out success, out error);
            }
            catch (Exception ex)
            {
                return;
            }
        }
        #endregion

        /// <summary>
        /// 检查座位能否分配
        /// </summary>
        /// <param name="data">微信信息</param>
        /// <returns>返回结果</returns>
        public string SeatOrderCheck(WXMsgModel data)
        {
            // Template slots are {2} result, {3} message, {4} client id and {5} a timestamp from
            // ConvertDateTimeInt; data is always an empty object.
            var json = "{0}\"action\":\"say\",\"data\":{0}\"body\":{0}\"action\":\"client_to_seat_check\",\"data\":{0}{1},\"result\":\"{2}\",\"result_msg\":\"{3}\"{1},\"object\":{0}\"type\":\"client\",\"value\":\"{4}\"{1}{1},\"timestamp\":{5}{1}";
            try
            {
                // Asks the seat-check URL whether the seat can take the order, sending the same
                // seat, people, remark and goods fields as AddSeatOrder.
                var param = string.Format("seat_id={0}&number={1}&mark={2}&goods={3}", data.Data.Body.SeatId, data.Data.Body.People, data.Data.Body.remark,
                    JsonConvert.SerializeObject(data.Data.Body.GoodsList));
                JObject jObject = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(_seatOrderCheckUrl, param, 0);
                // Success replies ok, a refusal uses the server message or a fallback, and an
                // exception sends its own message. Every path falls through to the single return.
                if ((bool)jObject["result"])
                {
                    json = string.Format(json, "{", "}", "SUCCESS", "ok", data.Data.From.ClientId, DatetimeHelper.ConvertDateTimeInt(DateTime.Now));
                }
                else
                {
                    var error = jObject["msg"].ToString();
                    if (string.IsNullOrEmpty(error))
                    {
                        error = "下单失败，请稍后重试";
                    }
                    json = string.Format(json, "{", "}", "FAIL", error, data.Data.From.ClientId, DatetimeHelper.ConvertDateTimeInt(DateTime.Now));
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "微信小程序SeatOrderCheck", "");
                json = string.Format(json, "{", "}", "FAIL", ex.Message, data.Data.From.ClientId, DatetimeHelper.ConvertDateTimeInt(DateTime.Now));
            }
            return json;
        }

        /// <summary>
        /// 预约下单预检查
        /// </summary>
        /// <param name="data">微信信息</param>
        /// <returns>返回结果</returns>
        public string SeatOrderWithEarnest(WXMsgModel data)
        {
            // Same template shape as SeatOrderCheck, carrying the earnest action.
            var json = "{0}\"action\":\"say\",\"data\":{0}\"body\":{0}\"action\":\"client_to_seat_earnest\",\"data\":{0}{1},\"result\":\"{2}\",\"result_msg\":\"{3}\"{1},\"object\":{0}\"type\":\"client\",\"value\":\"{4}\"{1}{1},\"timestamp\":{5}{1}";
            try
            {
                //预约下单
                var earnest = data.Data.Body.Earnest;
                // For WeChat payments, the payment is verified first with the same two-try check
                // as CheckoutSubmit. Other pay types skip the check and use the earnest from the
                // message.
                if (data.Data.Body.pay_type == "wxpay") //微信支付
                {
                    //判断微信支付是否已经成功
                    string formatUrlPath = checkWxpayUrl;
                    string urlPath = string.Format(
                       formatUrlPath,
                      string.IsNullOrEmpty(GlobalConfig.Instance.CloudIp) ? "https://api.cloudservice.example" : GlobalConfig.Instance.CloudIp,
                       SystemValue.Token,
                       ConfigManager.Instance.Config.GUID,
                       data.Data.Body.wx_order_no);
                    string logUrlPath = string.Format(
                       formatUrlPath,
                      string.IsNullOrEmpty(GlobalConfig.Instance.CloudIp) ? "https://api.cloudservice.example" : GlobalConfig.Instance.CloudIp,
                       "***",
                       ConfigManager.Instance.Config.GUID,
                       data.Data.Body.wx_order_no);

                    JObject returnJObject = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(urlPath, "", 0);
                    SysLogsManager.Instance.AddLogs(string.Format("微信支付查询支付成功请求Api：{0}", logUrlPath));
                    if (returnJObject == null || (returnJObject != null && !(bool)returnJObject["result"]) || (returnJObject != null && (bool)returnJObject["result"] &&
                        returnJObject["data"] != null && returnJObject["data"]["status"].ToString() != "SUCCESS"))
                    {
                        Thread.Sleep(2000);
                        returnJObject = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(urlPath, "", 0);
                        if (returnJObject == null || !(bool)returnJObject["result"] ||
                            (returnJObject["data"] != null && returnJObject["data"]["status"].ToString() != "SUCCESS"))
                        {
                            SysLogsManager.Instance.AddLogs(string.Format("小程序wxpay支付返回数据:{0}", Convert.ToString(returnJObject)));
                            // On a second miss, FAIL is returned with the WeChat order number, and
                            // no order is placed.
                            return string.Format(json, "{", "}", "FAIL", string.Format("查询微信支付数据信息失败（wx_order_no:{0}）",
                                data.Data.Body.wx_order_no), data.Data.From.ClientId, DatetimeHelper.ConvertDateTimeInt(DateTime.Now));
                        }
                    }
                    // When the query returns an amount, that amount replaces the earnest the
                    // client sent.
                    if (returnJObject["data"] != null && returnJObject["data"]["amount"] != null)
                    {
                        earnest = returnJObject["data"]["amount"].ToString();
                    }
                }

                //加入订单
                var param = string.Format("seat_id={0}&number={1}&mark={2}&goods={3}&pay_type={4}&earnest={5}&wx_order_no={6}&member_id={7}",
                    data.Data.Body.SeatId, data.Data.Body.People, data.Data.Body.remark, JsonConvert.SerializeObject(data.Data.Body.GoodsList),
                    data.Data.Body.pay_type, earnest, data.Data.Body.wx_order_no, data.Data.Body.member_id);
                // The order goes to _addOrderUrl together with the pay type, earnest, WeChat order
                // number and member id.
                JObject jObject = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(_addOrderUrl, param, 0);
                if ((bool)jObject["result"])
                {
                    // Success publishes the print event, and publishes the seat refresh only for
                    // Hall.
                    json = string.Format(json, "{", "}", "SUCCESS", "ok", data.Data.From.ClientId, DatetimeHelper.ConvertDateTimeInt(DateTime.Now));
                    //打印小票
                    _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                    if (_industryType == IndustryType.Hall)
                    {
                        _eventAggregator.GetEvent<RefreshSeatEvent>().Publish(true);
                    }
                }
                else
                {
                    var error = jObject["msg"].ToString();
                    if (string.IsNullOrEmpty(error))
                    {
                        error = "下单失败，请稍后重试";
                    }
                    json = string.Format(json, "{", "}", "FAIL", error, data.Data.From.ClientId, DatetimeHelper.ConvertDateTimeInt(DateTime.Now));
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and answered with FAIL and the exception text.
                SysLogsManager.Instance.AddError(ex, "微信小程序SeatOrderWithEarnest", "");
                json = string.Format(json, "{", "}", "FAIL", ex.Message, data.Data.From.ClientId, DatetimeHelper.ConvertDateTimeInt(DateTime.Now));
            }
            return json;
        }
    }
}
