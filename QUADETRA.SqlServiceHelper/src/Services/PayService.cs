/*
 * Sends WeChat QR, WeChat scan-code and Alipay scan-code payment requests to the cloud server's
 * CApiPay endpoints and queries how they ended. Each pay method checks the PayInfo, makes a vcode
 * and inserts a "waiting" payment record under that vcode. It then sends a query string over HTTP,
 * stores the request and reply on the record, and marks the record "success" or "error". The two
 * query methods use the VCode and Payment that a pay method left on the PayInfo, and turn the
 * server reply into a status string. PayService is a lazily created singleton, and
 * GetWeixinAliPayQrcodeStr is static and shares no state with the rest.
 */
using System;
using System.Diagnostics;
using System.Text;
using Newtonsoft.Json.Linq;
using LorveZo.DataTransportObject.PayModel;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Helpers;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;

namespace LorveZo.SqlServiceHelper.Services
{
    public class TempGoodsInfo
    {
        public string Name { get; set; }

        public int Number { get; set; }
    }

    public class PayService
    {
        /// <summary>
        /// Lock object for creating the one instance; it is static, so every caller waits on the
        /// same monitor.
        /// </summary>
        private static readonly object SyncObj = new object();

        /// <summary>
        /// Holds the single instance and stays null until Instance is first read.
        /// </summary>
        private static PayService _instance;

        /// <summary>
        /// Private, so the only way to get an instance is the Instance property.
        /// </summary>
        private PayService() { }

        /// <summary>
        /// Double-checked creation: the outer null test skips the lock once the instance exists,
        /// and the inner test under the lock stops two threads that both saw null from each
        /// creating one.
        /// </summary>
        public static PayService Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (SyncObj)
                    {
                        if (_instance == null)
                            _instance = new PayService();
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// 微信支付: 请求统一下单 https://api.mch.weixin.qq.com/pay/unifiedorder
        /// </summary>
        /// <param name="pay"></param>
        /// <param name="time_expire"></param>
        /// <returns></returns>
        public ResponseResult<PayInfo> YeeWXPay(PayInfo pay, int time_expire = 1800 /*秒*/)
        {
            // Starts as a failure with an empty message. Each early exit below sets IsStopAction
            // and a message, and only a parsed server reply can make Result true.
            ResponseResult<PayInfo> response = new ResponseResult<PayInfo>()
            {
                Result = false,
                Msg = ""
            };
            // GetPlatform is called twice. This form (false) gives the subject text, and an empty
            // result rejects the call before anything is recorded. The form with true, further
            // down, gives the platform value that is sent and stored.
            var platform = PaymentRecordModel.GetPlatform(pay.Platform, false);
            if (string.IsNullOrEmpty(platform))
            {
                response.IsStopAction = true;
                response.Msg = "platform不存在!";
                return response;
            }

            // Zero and negative amounts are rejected; the amount is later sent as text through
            // PayPrice.ToString().
            if (pay.PayPrice <= 0)
            {
                response.IsStopAction = true;
                response.Msg = "金额错误!";
                return response;
            }

            // The order id becomes the record's Platform_id through int.Parse. A non-numeric id
            // such as "A12" passes this check but throws there and ends in the outer catch with
            // the exception message, before any record is written or request sent.
            var platform_id = pay.OrderId;
            if (string.IsNullOrEmpty(platform_id))
            {
                response.IsStopAction = true;
                response.Msg = "请传订单id!";
                return response;
            }

            string total_fee = pay.PayPrice.ToString();
            string platform_service = PaymentRecordModel.GetPlatform(pay.Platform, true);
            string device_sn = pay.DeviceId;
            // The device id fills both device_sn and device_sid.
            string device_sid = pay.DeviceId;
            string goods_json = "";
            string payment = "yee_wx";
            // The vcode ties together the local payment record, the server request and later
            // status updates and queries. A new one is made on every call, so paying the same
            // order again creates a separate record.
            var vcode = OrderService.GenerateVcode();

            try
            {
                // Snapshot of the request parameters, serialized to JSON and kept in the record's
                // Request field. It has no vcode field, since the vcode is stored separately as
                // Vcode.
                PaymentRecordRequest request = new PaymentRecordRequest()
                {
                    token = SystemValue.Token,
                    device_sid = device_sid,
                    subject = platform,
                    platform = platform_service,
                    total_fee = total_fee,
                    time_expire = time_expire,
                    goods_json = "",
                    device_sn = device_sn
                };

                var json = Newtonsoft.Json.JsonConvert.SerializeObject(request);
                // The record is inserted as "waiting" before the server is contacted, so the
                // attempt is on file even if the request fails. The return value is not checked
                // here, and the request is sent either way.
                CommonServices.AddPaymentRecord(new PaymentRecordDto
                {
                    Cashier_id = SystemValue.LoginAdminerId,
                    Device_sid = device_sid,
                    Platform = platform_service,
                    Platform_id = int.Parse(platform_id),
                    Vcode = vcode,
                    Status = "waiting",
                    Total_fee = total_fee,
                    Created = 0,
                    Updated = 0,
                    Payment = payment,
                    Request = json,
                    Response = "",
                    Action = 0
                });

                // The target is the cloud host from GlobalConfig plus the yeeWXPay path.
                string baseUrl = GlobalConfig.Instance.CloudIp + "/rest/CApiPay/yeeWXPay";
                System.Collections.Generic.Dictionary<string, string> parms = new System.Collections.Generic.Dictionary<string, string>();
                // Parameters are joined as name=value pairs separated by "&", with no separator
                // before the first, and values are appended as they are. For example, the default
                // expiry ends the string with time_expire=1800 (seconds).
                var sb = new StringBuilder();
                sb.AppendFormat("{0}={1}", "token", SystemValue.Token);
                sb.AppendFormat("&{0}={1}", "device_sid", device_sid);
                sb.AppendFormat("&{0}={1}", "subject", platform);
                sb.AppendFormat("&{0}={1}", "platform", platform_service);
                sb.AppendFormat("&{0}={1}", "total_fee", total_fee);
                sb.AppendFormat("&{0}={1}", "vcode", vcode);
                sb.AppendFormat("&{0}={1}", "device_sn", device_sn);
                sb.AppendFormat("&{0}={1}", "goods_json", goods_json);
                sb.AppendFormat("&{0}={1}", "time_expire", time_expire.ToString());

                try
                {
                    // An empty or null reply is treated as failure below, while an exception goes
                    // to the catch that marks the record "error".
                    string resultJson = HttpHelper.Instance.GetRequestStringSync(baseUrl, sb.ToString());
                    if (!string.IsNullOrEmpty(resultJson))
                    {
                        /*
                        {
                            "result": true,
                            "msg": "",
                            "data": {
                                "attach": "yee_wx_00000",
                                "code_url": "weixin://wxpay/bizpayurl?pr=RxC5cU8",
                                "mweb_url": "",
                                "sub_appid": "",
                                "sub_code_url": "",
                                "sub_mch_id": ""
                            },
                            "count": ""
                        }
                        */
                        try
                        {
                            // Data and VCode are set only once a non-empty reply arrives; after an
                            // empty reply Data stays null, and the caller gets no vcode to query
                            // with.
                            pay.VCode = vcode;
                            response.Data = pay; //返回数据
                            // Only result and msg are read from the reply. A true result marks the
                            // record "success"; a false one leaves its status as it was, though
                            // the reply is still stored below.
                            var obj = Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseResult<PayInfo>>(resultJson);
                            if (obj != null)
                            {
                                response.Result = obj.Result;
                                response.Msg = obj.Msg;
                                if (obj.Result)
                                {
                                    OrderService.UpdatePaymentRecordStatus(vcode, "success");
                                }
                            }
                            // Stores the sent query string and the raw reply on the record. The
                            // last argument joins payment and vcode, e.g. "yee_wx_123" for vcode
                            // 123.
                            CommonServices.UpdatePaymentRecordData(vcode, sb.ToString(), resultJson, payment + "_" + vcode);
                        }
                        catch (Exception ex)
                        {
                            // A failure while parsing or writing back is only logged; the response
                            // keeps Data and any Result already copied from the reply.
                            SysLogsManager.Instance.AddLogs("YeeWXMicroPay回写支付消息失败: " + ex.Message);
                        }
                    }
                    else
                    {
                        response.IsStopAction = true;
                        response.Msg = "支付失败了";
                        response.Result = false;
                    }
                }
                catch (Exception ex)
                {
                    // Transport failure: the record is marked "error" and the exception message is
                    // stored as its reply text in the form ['msg' => '...'].
                    response.IsStopAction = true;
                    response.Msg = ex.Message;
                    response.Result = false;
                    OrderService.UpdatePaymentRecordStatus(vcode, "error");
                    CommonServices.UpdatePaymentRecordData(vcode, sb.ToString(), string.Format("['msg' => '{0}']", ex.Message), payment + "_" + vcode);
                }
            }
            catch (Exception ex)
            {
                // Reached for failures before the request, such as int.Parse on the order id,
                // serialization or the record insert; no record status is changed here.
                response.IsStopAction = true;
                response.Msg = ex.Message;
                response.Result = false;
            }
            return response;
        }

        /// <summary>
        /// 微信刷卡支付: 提交被扫支付API https://api.mch.weixin.qq.com/pay/micropay
        /// </summary>
        /// <param name="pay"></param>
        /// <param name="time_expire"></param>
        /// <returns></returns>
        public ResponseResult<PayInfo> YeeWXMicroPay(PayInfo pay, int time_expire = 1800 /*秒*/)
        {
            // Times the whole call. The finally block logs the elapsed milliseconds for every exit
            // from the try, including a failed record insert, but the validation exits before the
            // try are not logged.
            Stopwatch wa = new Stopwatch();
            wa.Start();
            ResponseResult<PayInfo> response = new ResponseResult<PayInfo>()
            {
                Result = false,
                Msg = ""
            };
            string cacheVcode = string.Format("yeeWXMicroPay_{0}{1}{2}", pay.DeviceId, pay.AuthCode, pay.OrderId);
            var platform = PaymentRecordModel.GetPlatform(pay.Platform, false);
            if (string.IsNullOrEmpty(platform))
            {
                response.IsStopAction = true;
                response.Msg = "platform不存在!";
                return response;
            }

            if (pay.PayPrice <= 0)
            {
                response.IsStopAction = true;
                response.Msg = "金额错误!";
                return response;
            }

            var platform_id = pay.OrderId;
            if (string.IsNullOrEmpty(platform_id))
            {
                response.IsStopAction = true;
                response.Msg = "请传订单id!";
                return response;
            }

            string total_fee = pay.PayPrice.ToString();
            string platform_service = PaymentRecordModel.GetPlatform(pay.Platform, true);
            string device_sn = pay.DeviceId;
            string device_sid = pay.DeviceId;
            string goods_json;
            string payment;

            // The auth code is required for this scan-code flow and is checked after the shared
            // validations, so a bad platform, amount or order id is reported first.
            if (string.IsNullOrEmpty(pay.AuthCode))
            {
                response.IsStopAction = true;
                response.Msg = "缺少微信auth_code!";
                return response;
            }
            goods_json = "";
            payment = "yee_wx_micro";
            // Written back onto the caller's PayInfo so that a later YeeWXQueryOrderByPlatform
            // stores its reply under the same "yee_wx_micro_" + vcode key.
            pay.Payment = payment;
            var vcode = OrderService.GenerateVcode();
            try
            {
                PaymentRecordRequest request = new PaymentRecordRequest()
                {
                    token = SystemValue.Token,
                    device_sid = device_sid,
                    subject = platform,
                    platform = platform_service,
                    total_fee = total_fee,
                    time_expire = time_expire,
                    goods_json = "",
                    device_sn = device_sn
                };

                var json = Newtonsoft.Json.JsonConvert.SerializeObject(request);
                var result = CommonServices.AddPaymentRecord(new PaymentRecordDto
                {
                    Cashier_id = SystemValue.LoginAdminerId,
                    Device_sid = device_sid,
                    Platform = platform_service,
                    Platform_id = int.Parse(platform_id),
                    Vcode = vcode,
                    Status = "waiting",
                    Total_fee = total_fee,
                    Created = 0,
                    Updated = 0,
                    Payment = payment,
                    Request = json,
                    Response = "",
                    Action = 0
                });

                // Unlike YeeWXPay, a failed insert stops here, so no payment request goes out
                // without a stored record; the finally block still logs the time.
                if (!result)
                {
                    response.IsStopAction = true;
                    response.Msg = "支付失败，添加支付记录失败。";
                    return response;
                }
                // The order sn looked up from the order id is sent as c_order_sn.
                var codeNo = OrderService.GetOrderSnById(platform_id);

                string baseUrl = GlobalConfig.Instance.CloudIp + "/rest/CApiPay/yeeWXMicroPay";
                var sb = new StringBuilder();
                sb.AppendFormat("{0}={1}", "token", SystemValue.Token);
                sb.AppendFormat("&{0}={1}", "device_sid", device_sid);
                sb.AppendFormat("&{0}={1}", "subject", platform);
                sb.AppendFormat("&{0}={1}", "platform", platform_service);
                sb.AppendFormat("&{0}={1}", "total_fee", total_fee);
                sb.AppendFormat("&{0}={1}", "vcode", vcode);
                sb.AppendFormat("&{0}={1}", "device_sn", device_sn);
                sb.AppendFormat("&{0}={1}", "goods_json", goods_json);
                sb.AppendFormat("&{0}={1}", "time_expire", time_expire.ToString());
                // The auth code is escaped with Uri.EscapeDataString, so characters such as "+" or
                // "&" in it cannot split the query string.
                sb.AppendFormat("&{0}={1}", "auth_code", Uri.EscapeDataString(pay.AuthCode));
                sb.AppendFormat("&{0}={1}", "c_order_sn", codeNo);

                try
                {
                    // The vcode joins the shared SystemValue.PayingVcodes collection before the
                    // request is sent; nothing in this class removes it.
                    SystemValue.PayingVcodes.Add(vcode);
                    //向支付接口发出请求
                    pay.VCode = vcode;
                    // VCode and Data are set before the request, so even after a timeout, an
                    // exception or an empty reply the caller holds the vcode and can ask
                    // YeeWXQueryOrderByPlatform for the outcome.
                    response.Data = pay; //返回数据
                    // GetRequestStringSync2 is given SystemValue.PayTimeout, unlike the plain
                    // GetRequestStringSync used by YeeWXPay.
                    string resultJson = HttpHelper.Instance.GetRequestStringSync2(baseUrl, sb.ToString(), SystemValue.PayTimeout);
                    if (!string.IsNullOrEmpty(resultJson))
                    {
                        /*
                        {
                            "result": true,
                            "msg": "",
                            "data": {
                                "attach": "yee_wx_micro_00000",
                                "barcode": "1",
                                "buyer_userid": "",
                                "code_url": "附件返回接口对应的二维码内容",
                                "out_trade_no": "yee_wx_00002_3"
                            },
                            "count": ""
                        }
                        */
                        try
                        {
                            // The data part is read as a plain object, so only result and msg
                            // matter here. A false result is logged with the vcode, and the record
                            // keeps its "waiting" status.
                            var obj = Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseResult<object>>(resultJson);
                            if (obj != null)
                            {
                                response.Result = obj.Result;
                                response.Msg = obj.Msg;
                                if (obj.Result)
                                {
                                    OrderService.UpdatePaymentRecordStatus(vcode, "success");
                                }
                                else
                                {
                                    SysLogsManager.Instance.AddLogs($"微信支付返Result false, vcode: {vcode}, 返回数据: {obj} ");
                                }
                            }
                            // The stored key here is e.g. "yee_wx_micro_123" for vcode 123.
                            CommonServices.UpdatePaymentRecordData(vcode, sb.ToString(), resultJson, payment + "_" + vcode);
                        }
                        catch (Exception ex)
                        {
                            SysLogsManager.Instance.AddLogs("YeeWXMicroPay回写支付消息失败: " + ex.Message);
                        }
                    }
                    else
                    {
                        response.IsStopAction = true;
                        response.Msg = "支付失败了";
                        response.Result = false;
                    }
                }
                catch (Exception ex)
                {
                    // As in YeeWXPay the record is marked "error", but here the response still
                    // carries the PayInfo with its vcode.
                    response.IsStopAction = true;
                    response.Msg = ex.Message;
                    response.Result = false;
                    OrderService.UpdatePaymentRecordStatus(vcode, "error");
                    CommonServices.UpdatePaymentRecordData(vcode, sb.ToString(), string.Format("['msg' => '{0}']", ex.Message), payment + "_" + vcode);
                }
            }
            catch (Exception ex)
            {
                response.IsStopAction = true;
                response.Msg = ex.Message;
                response.Result = false;
            }
            finally
            {
                SysLogsManager.Instance.AddLogs($"YeeWXMicroPay支付总耗时:【{wa.ElapsedMilliseconds}】 ms");
            }
            return response;
        }

        /// <summary>
        /// 查询微信支付订单 https://api.mch.weixin.qq.com/pay/orderquery
        /// </summary>
        /// <param name="pay"></param>
        /// <returns></returns>
        public ResponseResult<PayStatus> YeeWXQueryOrderByPlatform(PayInfo pay)
        {
            // Data is created up front so that Status can be set on every exit path.
            ResponseResult<PayStatus> response = new ResponseResult<PayStatus>()
            {
                Result = false,
                Msg = "",
                Data = new PayStatus()
            };

            // Status ends as "fail", "paying" or "success", and the message is looked up from
            // PaymentRecordModel.PayStatus by that key, so the dictionary needs an entry for each.
            var status = "internal_error";

            var platformService = PaymentRecordModel.GetPlatform(pay.Platform, true);
            // The query sends only the token, device, platform and the vcode a pay method left on
            // the PayInfo; order id and amount are not sent.
            var postStr = $"token={SystemValue.Token}&device_sid={pay.DeviceId}&platform={platformService}&vcode={pay.VCode}";
            string baseUrl = GlobalConfig.Instance.CloudIp + "/rest/CApiPay/yeeWXQueryOrder";
            try
            {
                var resultMsg = HttpHelper.Instance.GetRequestJObjectSyncWithTimeout(baseUrl, postStr);
                // Reaching this line means the request did not throw, so the default becomes
                // "fail". A null reply keeps that status and writes nothing to the record.
                status = "fail";
                if (resultMsg != null)
                {
                    // Order state INIT gives "paying", and a true result below overrides it with
                    // "success". For example, result false with INIT gives "paying", result true
                    // gives "success" whatever the state, and result false with any other state
                    // gives "fail".
                    if (resultMsg["data"] != null && resultMsg["data"]["orderStatus"] != null && resultMsg["data"]["orderStatus"].ToString() == "INIT")
                    {
                        status = "paying";
                    }
                    /*
                     返回
                     { 
                        'result'=>true/false,
                        'msg'=>'消息', 
                        'count'=>'数量', (为以后用到,目前在这为空)
                            'data'=>array('orderStatus'=>订单状态(int), 
                                'orderMsg'=>订单状
                                态描述信息, 
                                'payMsg'=>array(支付失败，错误码, 错误信息[微信原因失败的]))
                    }
                     */
                    if ((bool)resultMsg["result"] == true)
                    {
                        // Reading result as a bool throws when the key is missing or its value
                        // cannot be converted; the catch below then records the query as an error.
                        response.Result = true;
                        OrderService.UpdatePaymentRecordStatus(pay.VCode, "success");
                        status = "success";
                    }

                    // The raw reply is stored on each successful call under pay.Payment + "_" +
                    // VCode, so Payment must be the value the pay method set.
                    CommonServices.UpdatePaymentRecordData(pay.VCode, postStr, resultMsg.ToString(), string.Format("{0}_{1}", pay.Payment, pay.VCode));
                    switch (pay.Payment)
                    {
                        case "yee_wx_micro":
                            break;
                        case "yee_wx":
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // A thrown request or unreadable reply marks the record "error" and reports "fail"
                // with IsStopAction set, while Result stays false.
                CommonServices.UpdatePaymentRecordData(pay.VCode, postStr, string.Format("['msg' => '{0}']", ex.Message), string.Format("{0}_{1}", pay.Payment, pay.VCode));
                OrderService.UpdatePaymentRecordStatus(pay.VCode, "error");
                status = "fail";
                response.IsStopAction = true;
            }
            response.Data.Status = status;
            response.Msg = PaymentRecordModel.PayStatus[status];
            return response;
        }


        /// <summary>
        /// 支付宝被扫：提交被扫支付API
        /// </summary>
        /// <param name="pay"></param>
        /// <param name="time_expire"></param>
        /// <returns></returns>
        public ResponseResult<PayInfo> AliMicroPay(PayInfo pay, int time_expire = 1800 /*秒*/)
        {
            // Follows YeeWXMicroPay step for step, with the aliMicroPay endpoint and payment
            // "ali_pay_micro", apart from the differences noted below.
            Stopwatch wa = new Stopwatch();
            wa.Start();
            ResponseResult<PayInfo> response = new ResponseResult<PayInfo>()
            {
                Result = false,
                Msg = ""
            };
            string cacheVcode = string.Format("aliMicroPay_{0}{1}{2}", pay.DeviceId, pay.AuthCode, pay.OrderId);
            var platform = PaymentRecordModel.GetPlatform(pay.Platform, false);
            if (string.IsNullOrEmpty(platform))
            {
                response.IsStopAction = true;
                response.Msg = "platform不存在!";
                return response;
            }

            if (pay.PayPrice <= 0)
            {
                response.IsStopAction = true;
                response.Msg = "金额错误!";
                return response;
            }

            var platform_id = pay.OrderId;
            if (string.IsNullOrEmpty(platform_id))
            {
                response.IsStopAction = true;
                response.Msg = "请传订单id!";
                return response;
            }

            string total_fee = pay.PayPrice.ToString();
            string platform_service = PaymentRecordModel.GetPlatform(pay.Platform, true);
            string device_sn = pay.DeviceId;
            string device_sid = pay.DeviceId;
            string goods_json;
            string payment;
            if (string.IsNullOrEmpty(pay.AuthCode))
            {
                response.IsStopAction = true;
                response.Msg = "缺少支付宝auth_code!";
                return response;
            }

            goods_json = "";
            payment = "ali_pay_micro";
            // Kept on the PayInfo for AliPayQueryOrderByPlatform, which stores its reply under
            // pay.Payment + "_" + pay.VCode.
            pay.Payment = payment;
            var vcode = OrderService.GenerateVcode();
            try
            {
                PaymentRecordRequest request = new PaymentRecordRequest()
                {
                    token = SystemValue.Token,
                    device_sid = device_sid,
                    subject = platform,
                    platform = platform_service,
                    total_fee = total_fee,
                    time_expire = time_expire,
                    goods_json = "",
                    device_sn = device_sn
                };

                var json = Newtonsoft.Json.JsonConvert.SerializeObject(request);
                var result = CommonServices.AddPaymentRecord(new PaymentRecordDto
                {
                    Cashier_id = SystemValue.LoginAdminerId,
                    Device_sid = device_sid,
                    Platform = platform_service,
                    Platform_id = int.Parse(platform_id),
                    Vcode = vcode,
                    Status = "waiting",
                    Total_fee = total_fee,
                    Created = 0,
                    Updated = 0,
                    Payment = payment,
                    Request = json,
                    Response = "",
                    Action = 0
                });

                // A failed insert returns before any vcode is registered or request sent.
                if (!result)
                {
                    response.IsStopAction = true;
                    response.Msg = "支付失败，添加支付记录失败。";
                    return response;
                }

                // Here the vcode is registered before the order sn lookup and outside the inner
                // try. An exception from GetOrderSnById therefore leaves it registered and goes to
                // the outer catch, which does not mark the record "error".
                SystemValue.PayingVcodes.Add(vcode);
                string baseUrl = GlobalConfig.Instance.CloudIp + "/rest/CApiPay/aliMicroPay";

                var codeNo = OrderService.GetOrderSnById(platform_id);

                var sb = new StringBuilder();
                sb.AppendFormat("{0}={1}", "token", SystemValue.Token);
                sb.AppendFormat("&{0}={1}", "device_sid", device_sid);
                sb.AppendFormat("&{0}={1}", "subject", platform);
                sb.AppendFormat("&{0}={1}", "platform", platform_service);
                sb.AppendFormat("&{0}={1}", "total_fee", total_fee);
                sb.AppendFormat("&{0}={1}", "vcode", vcode);
                sb.AppendFormat("&{0}={1}", "device_sn", device_sn);
                sb.AppendFormat("&{0}={1}", "goods_json", goods_json);
                sb.AppendFormat("&{0}={1}", "time_expire", time_expire.ToString());
                sb.AppendFormat("&{0}={1}", "auth_code", Uri.EscapeDataString(pay.AuthCode));
                sb.AppendFormat("&{0}={1}", "c_order_sn", codeNo);

                try
                {
                    //向支付宝接口发出请求
                    pay.VCode = vcode;
                    // Set before the request, so the caller can query the order by vcode whatever
                    // the request does.
                    response.Data = pay; //返回数据
                    string resultJson = HttpHelper.Instance.GetRequestStringSync2(baseUrl, sb.ToString(), SystemValue.PayTimeout);
                    if (!string.IsNullOrEmpty(resultJson))
                    {
                        /*
                        {
                            "result": true,
                            "msg": "",
                            "data": {
                                "attach": "yee_wx_micro_00000",
                                "barcode": "1",
                                "buyer_userid": "",
                                "code_url": "附件返回接口对应的二维码内容",
                                "out_trade_no": "yee_wx_00002_3"
                            },
                            "count": ""
                        }
                        */
                        try
                        {
                            // Only result and msg are read from the reply. A false result is
                            // logged with the vcode and leaves the record's status unchanged.
                            var obj = Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseResult<object>>(resultJson);
                            if (obj != null)
                            {
                                response.Result = obj.Result;
                                response.Msg = obj.Msg;
                                if (obj.Result)
                                {
                                    OrderService.UpdatePaymentRecordStatus(vcode, "success");
                                }
                                else
                                {
                                    SysLogsManager.Instance.AddLogs($"支付宝支付返Result false, vcode: {vcode}, 返回数据: {obj} ");
                                }
                            }
                            CommonServices.UpdatePaymentRecordData(vcode, sb.ToString(), resultJson, payment + "_" + vcode);
                        }
                        catch (Exception ex)
                        {
                            SysLogsManager.Instance.AddLogs("AliMicroPay回写支付消息失败: " + ex.Message);
                        }
                    }
                    else
                    {
                        response.IsStopAction = true;
                        response.Msg = "支付失败了";
                        response.Result = false;
                    }
                }
                catch (Exception ex)
                {
                    // Request failures are also logged through AddError with the PayInfo text,
                    // before the record is marked "error".
                    SysLogsManager.Instance.AddError(ex, "AliMicroPay(*)", pay.ToString());
                    response.IsStopAction = true;
                    response.Msg = ex.Message;
                    response.Result = false;
                    OrderService.UpdatePaymentRecordStatus(vcode, "error");
                    CommonServices.UpdatePaymentRecordData(vcode, sb.ToString(), string.Format("['msg' => '{0}']", ex.Message), payment + "_" + vcode);
                }
            }
            catch (Exception ex)
            {
                response.IsStopAction = true;
                response.Msg = ex.Message;
                response.Result = false;
            }
            finally
            {
                // Logged for every exit from the try; the stopwatch is stopped only after its time
                // has been read.
                SysLogsManager.Instance.AddLogs($"AliMicroPay支付总耗时:【{wa.ElapsedMilliseconds}】 ms");
                wa.Stop();
            }
            return response;
        }

        /// <summary>
        /// 查询支付宝订单
        /// developer.alipay.com/doc/api#alipay.trade.query(统一收单线下交易查询)
        /// </summary>
        /// <param name="pay"></param>
        /// <returns></returns>
        public ResponseResult<PayStatus> AliPayQueryOrderByPlatform(PayInfo pay)
        {
            ResponseResult<PayStatus> response = new ResponseResult<PayStatus>()
            {
                Result = false,
                Msg = "",
                Data = new PayStatus()
            };

            // A null PayInfo returns before any request, with IsStopAction set and no Status
            // assigned.
            if (pay == null)
            {
                response.IsStopAction = true;
                response.Msg = "支付信息不能为空！";
                return response;
            }

            var status = "internal_error";


            // Same parameters as the WeChat query, sent to the aliOrderQuery endpoint.
            var platformService = PaymentRecordModel.GetPlatform(pay.Platform, true);
          
            //POST参数
            var postStr = $"token={SystemValue.Token}&device_sid={pay.DeviceId}&platform={platformService}&vcode={pay.VCode}";

            string baseUrl = GlobalConfig.Instance.CloudIp + "/rest/CApiPay/aliOrderQuery";

            try
            {
                var resultMsg = HttpHelper.Instance.GetRequestJObjectSyncWithTimeout(baseUrl, postStr);
                status = "fail";
                if (resultMsg != null)
                {
                    /* 返回
                     * {
                            'result'=>true/false,
                            'msg'=>'消息',
                            'count'=>'数量', (为以后用到,目前在这为空)
                            'data'=>array('orderStatus'=>订单状态(int),
                                'orderMsg'=>订单状
                                态描述信息,
                                'payMsg'=>array(支付失败，错误码, 错误信息[微信原因失败的]))
                    }
                     */
                    if (resultMsg["data"] != null && resultMsg["data"]["orderStatus"] != null && resultMsg["data"]["orderStatus"].ToString() == "INIT")
                    {
                        status = "paying";
                    }
                    // Same precedence as the WeChat query: a true result overrides "paying" with
                    // "success".
                    if ((bool)resultMsg["result"] == true)
                    {
                        response.Result = true;
                        OrderService.UpdatePaymentRecordStatus(pay.VCode, "success");
                        status = "success";
                    }

                    // For a PayInfo that came from AliMicroPay, the key is e.g.
                    // "ali_pay_micro_123" for vcode 123.
                    CommonServices.UpdatePaymentRecordData(pay.VCode, postStr, resultMsg.ToString(), pay.Payment + "_" + pay.VCode);
                    switch (pay.Payment)
                    {
                        case "ali_pay_micro":
                            break;
                        case "ali_pay":
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                CommonServices.UpdatePaymentRecordData(pay.VCode, postStr, String.Format("['msg' => '{0}']", ex.Message), pay.Payment + "_" + pay.VCode);
                OrderService.UpdatePaymentRecordStatus(pay.VCode, "error");
                status = "fail";
                response.IsStopAction = true;
            }
            response.Data.Status = status;
            response.Msg = PaymentRecordModel.PayStatus[status];
            return response;
        }
        /// <summary>
        /// Requests a payment code string from the yeeWXPay endpoint, or from aliPay when isWeixin
        /// is false, passing the caller's ready-made parameter string. It returns the CodeUrl of
        /// the reply's data, or "" when the reply is null, has no data, cannot be parsed or the
        /// request throws.
        /// </summary>
        public static string GetWeixinAliPayQrcodeStr(string @params, bool isWeixin = true)
        {
            try
            {
                string url = $"{GlobalConfig.Instance.CloudIp}/rest/CApiPay/{(isWeixin ? "yeeWXPay" : "aliPay")}";
                // The JObject is turned back into text and parsed as ResponseResult<object>; a
                // null JObject throws at ToString and ends in the catch, which returns "".
                JObject jObject = HttpBaseHelper.Instance.GetRequestJObjectSync(url, @params, 0);
                string json = jObject.ToString();
                var _result = Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseResult<object>>(json);
                if (_result == null)
                {
                    return "";
                }
                if (_result.Data != null)
                {
                    // Data arrives as a JSON token, so its ToString gives JSON text that is parsed
                    // again into WeixinAliQrcodeQueryModel. A reply with "data": "" gives empty
                    // text, so only the server msg is logged and "" is returned.
                    if (!string.IsNullOrEmpty(_result.Data.ToString()))
                    {
                        var _qrcode = Newtonsoft.Json.JsonConvert.DeserializeObject<WeixinAliQrcodeQueryModel>(_result.Data.ToString());
                        return _qrcode != null ? _qrcode.CodeUrl : "";
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(_result.Msg))
                        {
                            SysLogsManager.Instance.AddLogs($"GetWeixinAliPayQrcodeStr: {_result.Msg}");
                        }
                    }
                    return "";
                }
                return "";
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs($"GetWeixinAliPayQrcodeStr: {ex.Message}");
                return "";
            }
        }
    }
}
