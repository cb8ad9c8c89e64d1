/*
 * Wraps a set of cloud REST endpoints for member payment, payment query, refund, balance-point
 * use, point cancel, task push reply and recharge reprint. Each static method builds a URL from
 * GlobalConfig.Instance.CloudIp and sends the caller's JSON parameter string through
 * HttpBaseHelper.Instance.GetRequestJObjectSync. It then parses the returned JSON again as
 * ResponseResult<object> and turns its Result, Msg and Data into a status enum plus an error text
 * through out parameters. Most outcomes land in one of three buckets: ok, failed, or Unknown when
 * the response cannot be classified. The only shared state is the static timeout and the lazily
 * created singleton, so the methods need no particular call order.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.DataTransportObject.Member;
using LorveZo.DataTransportObject.PayModel;
using LorveZo.Service.Core.Helpers;
    using Newtonsoft.Json.Linq;
    using LorveZo.WpfClient.Transport.ClientService;
    using LorveZo.Tool;
using LorveZo.DataTransportObject;
using TraceManager = LorveZo.Tool.TraceManager;
namespace LorveZo.SqlServiceHelper.Services
{
    /// <summary>
    /// Holds no per-call state; every method that does work is static, and the singleton below only
    /// controls construction.
    /// </summary>
    public class CheckoutRemoteService
    {
        /// <summary>
        /// Lock taken only while the first instance is being created.
        /// </summary>
        private static readonly object SyncObj = new object();
        private static CheckoutRemoteService _instance;
        /// <summary>
        /// Default timeout passed to the HTTP helper whenever a method gets no positive
        /// debugTimeout; since it is a non-readonly static, any change to it would affect every
        /// later call.
        /// </summary>
        private static   int _timeOut=10000;
        /// <summary>
        /// Private, so instances can only come from Instance.
        /// </summary>
        private CheckoutRemoteService()
        {

        }

        public static CheckoutRemoteService Instance
        {
            get
            {
                // Double-checked locking: the unlocked test skips the lock once the object exists,
                // and the second test inside the lock stops two threads that both saw null from
                // each creating one.
                if (_instance == null)
                {
                    lock (SyncObj)
                    {
                        if (_instance == null)
                        {
                            _instance = new CheckoutRemoteService();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// 调用云端会员扣款接口
        /// </summary>
        /// <param name="params"></param>
        /// <param name="payStatus"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public static MemberBriefInfo MemberPay(string @params, out MemberPayStatuses payStatus, out string error, out string payResult)
        {
            // The whole body sits in try, so a failure in the request, in either JSON parse or in
            // reading the payload reports Unknown with the exception message instead of throwing.
            try
            {
                var url = $"{GlobalConfig.Instance.CloudIp}/rest/CMemberOrderPayRecord/pay";
                // This method takes no debugTimeout, so it always uses _timeOut.
                var wcfResult = HttpBaseHelper.Instance.GetRequestJObjectSync(url, @params, _timeOut);
                // The JObject is turned back into text and parsed into the shared envelope type,
                // whose Data stays an untyped token that is parsed a second time below.
                var payResponseRes = JsonConvert.DeserializeObject<ResponseResult<object>>(wcfResult.ToString());
                // Raw response text for the caller; it is set after the envelope parse, so if that
                // parse throws, the catch sets payResult to an empty string.
                payResult = wcfResult.ToString();
                // Logs the response, URL and full parameters on every call that gets this far,
                // successful or not.
                TraceManager.SysLogsManager.Instance.AddLogs($"MemberPay，%%%% 返回内容：{wcfResult}，接口：{url}，参数：{@params}");

                if (payResponseRes != null)
                {
                    // Length > 2 treats empty text and two-character bodies such as {} or [] as no
                    // data; for example, Data "{}" has length 2 and falls through to the message
                    // checks, while an object carrying CMember is parsed.
                    if (payResponseRes.Data != null && payResponseRes.Data.ToString().Length > 2)
                    {
                        var payReturn = JsonConvert.DeserializeObject<MemberPayReturn>(payResponseRes.Data.ToString());
                        // Success needs all three conditions: a non-null payload, a member, and a
                        // server order id above 0; an id of 0 gives PayFailed even though the
                        // member is still returned below.
                        payStatus = payReturn != null && payReturn.CMember != null && payReturn.COrderServerId.Id > 0
                            ? MemberPayStatuses.PayOk : MemberPayStatuses.PayFailed;
                        error = payResponseRes.Msg;
                        // The member is returned whatever the status, and null only when the
                        // payload itself parsed to null.
                        return payReturn?.CMember;
                    }
                    // With no data, a message containing 余额不足 (insufficient balance) is a definite
                    // failure; any other message is reported as Unknown, because it says nothing
                    // certain about the charge.
                    if (payResponseRes.Msg.Contains("余额不足"))
                    {
                        error = payResponseRes.Msg;
                        payStatus = MemberPayStatuses.PayFailed;
                        return null;
                    }
                    error = payResponseRes.Msg;
                    payStatus = MemberPayStatuses.Unknown;
                    return null;
                }
                // Reached when the envelope deserialized to null, for example from an empty JSON
                // body.
                error = "数据解析失败";
                payStatus = MemberPayStatuses.Unknown;
                return null;
            }
            catch (Exception ex)
            {
                // payResult is assigned here because an exception may occur before it was set
                // above, and an out parameter must be assigned on every path.
                payStatus = MemberPayStatuses.Unknown;
                error = ex.Message;
                payResult = "";
                return null;
            }
        }

        /// <summary>
        /// 查询扣款结果
        /// </summary>
        /// <param name="params"></param>
        /// <param name="payStatus"></param>
        /// <param name="error"></param>
        /// <param name="debugTimeout"></param>
        public static void MemberPayQuery(string @params, out MemberPayQueryStatuses payStatus, out string error, int debugTimeout = 0)
        {
            // Unlike MemberPay there is no try here, so exceptions from the request or the parsing
            // reach the caller without payStatus or error being set.
            var url = $"{GlobalConfig.Instance.CloudIp}/rest/CMemberOrderPayRecord/query";
          
            // A positive debugTimeout overrides the default: 0 or -5 gives 10000, while 3000 gives
            // 3000.
            var wcfResult = HttpBaseHelper.Instance.GetRequestJObjectSync(url, @params, debugTimeout>0? debugTimeout: _timeOut);
            var payResponseRes = JsonConvert.DeserializeObject<ResponseResult<object>>(wcfResult.ToString());
            TraceManager.SysLogsManager.Instance.AddLogs($"MemberPayQuery，%%%% 返回内容：{wcfResult}，接口：{url}，参数：{@params}");
            if (payResponseRes != null)
            {
                if (payResponseRes.Data != null && payResponseRes.Data.ToString().Length > 2)
                {
                    // When data is present but Result is false, the outcome is Unknown rather than
                    // a failure.
                    if (payResponseRes.Result)
                    {
                        var payReturn = JsonConvert.DeserializeObject<MemberPayQueryResult>(payResponseRes.Data.ToString());
                        // Maps the remote record status to whether the charge should be treated as
                        // standing.
                        switch (payReturn.status)
                        {
                            // The payment state and the two refund states other than
                            // REFUND_SUCCESS are all reported as PayOk.
                            case "PAY_SUCCESS":
                            case "REFUND_ERROR":
                            case "REFUND":
                                payStatus = MemberPayQueryStatuses.PayOk;
                                error = "";
                                return;
                            // A completed refund counts as not paid, and the error text says the
                            // refund succeeded.
                            case "REFUND_SUCCESS":
                                payStatus = MemberPayQueryStatuses.PayFailed;
                                error = "退款成功";
                                TraceManager.SysLogsManager.Instance.AddLogs($"MemberPayQuery有异常-a，返回内容：{wcfResult}");
                                return;
                            // These three states are reported as PayFailed with the message 未扣款.
                            case "NO_RECORD":
                            case "PAY":
                            case "PAY_ERROR":
                                payStatus = MemberPayQueryStatuses.PayFailed;
                                error = "未扣款";
                                TraceManager.SysLogsManager.Instance.AddLogs($"MemberPayQuery有异常-a，返回内容：{wcfResult}");
                                return;
                            // Any other status string, including null, gives Unknown; this early
                            // return skips the -b log at the end of the method.
                            default:
                                payStatus = MemberPayQueryStatuses.Unknown;
                                error = "扣款未知状态";
                                TraceManager.SysLogsManager.Instance.AddLogs($"MemberPayQuery有异常-a，返回内容：{wcfResult}");
                                return;

                        }
                    }
                    else
                    {
                        payStatus = MemberPayQueryStatuses.Unknown;
                        error = "扣款未知状态";
                    }

                }
                else
                {
                   // With no data, a message containing 不存在 still yields Unknown, but with a fixed
                   // Vcode text instead of the remote message.
                   if ( payResponseRes.Msg.Contains("不存在"))
                    {
                        payStatus = MemberPayQueryStatuses.Unknown;
                        error = "Vcode不存在";
                    }
                    else
                    {
                        payStatus = MemberPayQueryStatuses.Unknown;
                        error = payResponseRes.Msg;
                       
                    }

                }
            }
            else
            {
                payStatus = MemberPayQueryStatuses.Unknown;
                error = "扣款未知状态";
            }
            // Reached only by paths that do not go through the switch: Result false, no data, or a
            // null envelope; the switch cases write their own -a logs.
            if( payStatus == MemberPayQueryStatuses.Unknown)
                TraceManager.SysLogsManager.Instance.AddLogs($"MemberPayQuery有异常-b，返回内容：{wcfResult}");
        }

        /// <summary>
        /// 会员退款
        /// </summary>
        /// <param name="params"></param>
        /// <param name="refundStatus"></param>
        /// <param name="error"></param>
        /// <param name="debugTimeout"></param>
        public static void MemberPayRefund(string @params, out RefundStatuses refundStatus, out string error, int debugTimeout = 0)
        {
            // There is no try, so exceptions propagate to the caller.
            var url = $"{GlobalConfig.Instance.CloudIp}/rest/CMemberOrderPayRecord/refund";

            var wcfResult = HttpBaseHelper.Instance.GetRequestJObjectSync(url, @params, debugTimeout > 0 ? debugTimeout : _timeOut);
            var payResponseRes = JsonConvert.DeserializeObject<ResponseResult<object>>(wcfResult.ToString());
            TraceManager.SysLogsManager.Instance.AddLogs($"MemberPayRefund，%%%% 返回内容：{wcfResult}，接口：{url}，参数：{@params}");
            if (payResponseRes != null)
            {
                // Uses IsNullOrEmpty rather than Length > 2, so a Data value of {} still counts as
                // a response and the status follows Result.
                if (payResponseRes.Data != null && !string.IsNullOrEmpty(payResponseRes.Data.ToString()))
                {
                    error = payResponseRes.Msg;
                    // The remote Msg is passed back whether the refund succeeded or failed.
                    refundStatus = payResponseRes.Result ? RefundStatuses.RefundOk : RefundStatuses.RefundFailed;
                }
                else
                {
                    TraceManager.SysLogsManager.Instance.AddLogs($"MemberPayRefund失败，返回内容：{wcfResult}");
                    error = "退款调用返回数据为空";
                    // Missing data is reported as Unknown, not as RefundFailed.
                    refundStatus = RefundStatuses.Unknown;
                }

            }
            else
            {
                TraceManager.SysLogsManager.Instance.AddLogs($"MemberPayRefund失败，返回内容：{wcfResult}");
                error = "数据解析失败";
                refundStatus = RefundStatuses.Unknown;
            }
        }

        /// <summary>
        /// 新-调用云端会员使用余额积分查询
        /// </summary>
        /// <param name="params"></param>
        /// <param name="discountStatus"></param>
        /// <param name="error"></param>
        public static void MemberPayPointUseQuery_New(string @params,
            out PointUseStatuses discountStatus,
            out string error, int debugTimeout = 0)
        {

            // There is no try, and nothing is logged except on the null-envelope path.
            var url = $"{GlobalConfig.Instance.CloudIp}/rest/COrderPointDiscount/query";

            var wcfResult = HttpBaseHelper.Instance.GetRequestJObjectSync(url, @params, debugTimeout > 0 ? debugTimeout : _timeOut);
            var payResponseRes = JsonConvert.DeserializeObject<ResponseResult<object>>(wcfResult.ToString());

            if (payResponseRes != null)
            {
                // Same Length > 2 test as in the pay methods.
                if (payResponseRes.Data != null && payResponseRes.Data.ToString().Length > 2)
                {
                    // With data present, Result alone decides the outcome; unlike MemberPayQuery,
                    // Data is never parsed here.
                    if (payResponseRes.Result)
                    {
                        discountStatus = PointUseStatuses.PointUseSuccess;
                        error = "";
                    }
                    else
                    {
                        discountStatus = PointUseStatuses.PointUseFailed;
                        error = payResponseRes.Msg;
                    }

                }
                else
                {
                    // Here a message containing 不存在 gives a definite PointUseFailed, whereas
                    // MemberPayQuery maps the same text to Unknown.
                    if (payResponseRes.Msg.Contains("不存在"))
                    {
                        discountStatus = PointUseStatuses.PointUseFailed;
                        error = "VCode不存在";
                    }
                    else
                    {
                        discountStatus = PointUseStatuses.Unknown;
                        error = payResponseRes.Msg;

                    }
                }
            }
            else
            {
                discountStatus = PointUseStatuses.Unknown;
                error = "扣款未知状态";
                TraceManager.SysLogsManager.Instance.AddLogs($"MemberPayPointUseQuery_New有异常-b，返回内容：{wcfResult}");

            }

        }

        /// <summary>
        /// 新-调用云端会员取消积分
        /// 
        /// </summary>
        /// <param name="params"></param>
        /// <param name="pointRefundStatus"></param>
        /// <param name="error"></param>
        /// <param name="debugTimeout"></param>
        public static void MemberPointUseCancel_New(string @params,
            out RefundStatuses pointRefundStatus,
            out string error, int debugTimeout = 0)
        {
            var url = $"{GlobalConfig.Instance.CloudIp}/rest/COrderPointDiscount/cancel";

            var wcfResult = HttpBaseHelper.Instance.GetRequestJObjectSync(url, @params, debugTimeout > 0 ? debugTimeout : _timeOut);
            var payResponseRes = JsonConvert.DeserializeObject<ResponseResult<object>>(wcfResult.ToString());
            if (payResponseRes != null)
            {
                // Length > 2 here, but IsNullOrEmpty in MemberPayRefund: a Data value of {} gives
                // Unknown here, yet RefundOk or RefundFailed there.
                if (payResponseRes.Data != null && payResponseRes.Data.ToString().Length > 2)
                {
                    error = payResponseRes.Msg;
                    pointRefundStatus = payResponseRes.Result ? RefundStatuses.RefundOk : RefundStatuses.RefundFailed;
                }
                else
                {
                    TraceManager.SysLogsManager.Instance.AddLogs($"MemberPointUseCancel_New失败，返回内容：{wcfResult}");
                    error = "退积分调用返回数据为空";
                    pointRefundStatus = RefundStatuses.Unknown;
                }
            }
            else
            {
                TraceManager.SysLogsManager.Instance.AddLogs($"MemberPointUseCancel_New失败，返回内容：{wcfResult}");
                error = "数据解析失败";
                pointRefundStatus = RefundStatuses.Unknown;
            }
        }

        /// <summary>
        /// 调用云端会员使用余额积分
        /// </summary>
        /// <param name="params"></param>
        /// <param name="pointUseStatus"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public static MemberBriefInfo MemberPointDiscount(string @params, out PointUseStatuses pointUseStatus, out string error, out string payResult)
        {
            // Shaped like MemberPay, but with no log line and no member or order-id checks: any
            // Data longer than two characters counts as PointUseSuccess.
            try
            {
                var url = $"{GlobalConfig.Instance.CloudIp}/rest/COrderPointDiscount/discount";
                var wcfResult = HttpBaseHelper.Instance.GetRequestJObjectSync(url, @params, _timeOut);
                var payResponseRes = JsonConvert.DeserializeObject<ResponseResult<object>>(wcfResult.ToString());
                payResult = wcfResult.ToString();
                if (payResponseRes != null)
                {
                    if (payResponseRes.Data != null && payResponseRes.Data.ToString().Length > 2)
                    {
                        var payReturn = JsonConvert.DeserializeObject<MemberPayReturn>(payResponseRes.Data.ToString());
                        pointUseStatus = PointUseStatuses.PointUseSuccess;
                        error = payResponseRes.Msg;
                        // If the payload parses to null, dereferencing it throws into the catch
                        // below, which reports Unknown.
                        return payReturn.CMember;
                    }
                    // Matches the shorter text 不足 (insufficient), so any message about something
                    // being insufficient is a definite failure.
                    if (payResponseRes.Msg.Contains("不足"))
                    {
                        error = payResponseRes.Msg;
                        pointUseStatus = PointUseStatuses.PointUseFailed;
                        return null;
                    }
                    error = payResponseRes.Msg;
                    pointUseStatus = PointUseStatuses.Unknown;
                    return null;
                }
                error = "数据解析失败";
                pointUseStatus = PointUseStatuses.Unknown;
                return null;
            }
            catch (Exception ex)
            {
                pointUseStatus = PointUseStatuses.Unknown;
                error = ex.Message;
                payResult = "";
                return null;
            }
        }

        /// <summary>
        /// 调用云端任务推送返回接口
        /// </summary>
        /// <param name="params"></param>
        /// <param name="pushStatus"></param>
        /// <param name="error"></param>
        /// <param name="debugTimeout"></param>
        public static void RemotePushResponse(string @params,out PushTaskStatuses pushStatus,out string error, int debugTimeout = 0)
        {
            // Exceptions are logged and replaced with a fixed message that points to the log, so
            // on this path error does not carry ex.Message.
            try
            {
                var url = $"{GlobalConfig.Instance.CloudIp}/rest/ApiCMembers/push_response";
                var wcfResult = HttpBaseHelper.Instance.GetRequestJObjectSync(url, @params, debugTimeout > 0 ? debugTimeout : _timeOut);
                var payResponseRes = JsonConvert.DeserializeObject<ResponseResult<object>>(wcfResult.ToString());
                if (payResponseRes != null)
                {
                    // Same IsNullOrEmpty test as MemberPayRefund, so {} counts as data and the
                    // status follows Result.
                    if (payResponseRes.Data != null && !string.IsNullOrEmpty(payResponseRes.Data.ToString()))
                    {
                        error = payResponseRes.Msg;
                        pushStatus = payResponseRes.Result ? PushTaskStatuses.PushOk : PushTaskStatuses.PushFailed;
                    }
                    else
                    {
                        TraceManager.SysLogsManager.Instance.AddLogs($"RemotePushResponse失败，返回内容：{wcfResult}");
                        // Reuses the same empty-data message text as the refund call.
                        error = "退款调用返回数据为空";
                        pushStatus = PushTaskStatuses.Unknown;
                    }

                }
                else
                {
                    TraceManager.SysLogsManager.Instance.AddLogs($"RemotePushResponse失败，返回内容：{wcfResult}");
                    error = "数据解析失败";
                    pushStatus = PushTaskStatuses.Unknown;
                }
            }
            catch (Exception ex)
            {
                TraceManager.SysLogsManager.Instance.AddLogs($"RemotePushResponse异常：{ex.Message}");
                pushStatus = PushTaskStatuses.Unknown;
                error = "调用异常，详情请看日志";
            }
        }

        /// <summary>
        /// 调用云端会员充值打印接口
        /// </summary>
        /// <param name="params"></param>
        /// <param name="pushStatus"></param>
        /// <param name="error"></param>
        /// <param name="debugTimeout"></param>
        /// <returns></returns>
        public static RechargeReprintReturn RemoteRechargeReprint(string @params, out RechargeReprintStatuses pushStatus, out string error, int debugTimeout = 0)
        {
            // Returns the parsed reprint payload only from the success branch; every other path
            // returns null together with a status.
            try
            {
                var url = $"{GlobalConfig.Instance.CloudIp}/rest/ApiCMembers/recharge_print";
                var wcfResult = HttpBaseHelper.Instance.GetRequestJObjectSync(url, @params, debugTimeout > 0 ? debugTimeout : _timeOut);
                var payResponseRes = JsonConvert.DeserializeObject<ResponseResult<object>>(wcfResult.ToString());
                if (payResponseRes != null)
                {
                    // Result is part of this test, so inside the branch the ternary below always
                    // picks PushOk.
                    if (payResponseRes.Result && payResponseRes.Data != null && !string.IsNullOrEmpty(payResponseRes.Data.ToString()))
                    {
                        error = payResponseRes.Msg;
                        pushStatus = payResponseRes.Result ? RechargeReprintStatuses.PushOk : RechargeReprintStatuses.PushFailed;
                        var memberReprint = JsonConvert.DeserializeObject<RechargeReprintReturn>(payResponseRes.Data.ToString());
                        // If this parse returns null, control falls through to return null while
                        // the status stays PushOk.
                        if (memberReprint != null)
                        {
                            return memberReprint;

                        }
                    }
                    else
                    {
                        // Result false and empty Data are both reported as PushFailed here, not as
                        // Unknown.
                        TraceManager.SysLogsManager.Instance.AddLogs($"RemoteRechargeReprint失败，返回内容：{wcfResult}");
                        error = payResponseRes.Msg;
                        pushStatus = RechargeReprintStatuses.PushFailed;
                    }

                }
                else
                {
                    TraceManager.SysLogsManager.Instance.AddLogs($"RemoteRechargeReprint失败，返回内容：{wcfResult}");
                    error = "数据解析失败";
                    pushStatus = RechargeReprintStatuses.Unknown;
                }
                return null;
            }
            catch (Exception ex)
            {
                TraceManager.SysLogsManager.Instance.AddLogs($"RemoteRechargeReprint异常：{ex.Message}");
                pushStatus = RechargeReprintStatuses.Unknown;
                error = "调用异常，详情请看日志";
                return null;
            }
        }

        public static void ReportDingding(string text)
        {
            try
            {
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// https访问
        /// </summary>
        /// <param name="request"></param>
        /// <param name="inParams"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        private static string DingdingRequestHttp(HttpWebRequest request, string inParams = "", int timeout = 70000)
        {
            // Posts inParams as a UTF-8 JSON body on a request built by the caller and returns the
            // response body as text.
            var encoding = Encoding.UTF8;
            request.Method = "post";
            request.Timeout = timeout;
            request.KeepAlive = false;
            // HTTP/1.0 together with KeepAlive set to false means each call opens and closes its
            // own connection.
            request.ProtocolVersion = HttpVersion.Version10; //这里设置了协议http1.0
            // SecurityProtocol is a process-wide ServicePointManager setting, so this assignment
            // also applies to later connections opened by any other code in the process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls; //这里设置了传输协议为tls1.0
            request.ContentType = "application/json; charset=utf-8";
            string param = inParams;
            byte[] data = encoding.GetBytes(param);
            // The length is counted in bytes, not characters: a body of two Chinese characters is
            // 6 bytes in UTF-8.
            request.ContentLength = data.Length;
            // The body must be written and the stream closed before GetResponse is called.
            Stream dataStream = request.GetRequestStream();
            dataStream.Write(data, 0, data.Length);
            dataStream.Close();

            // A non-success HTTP status makes GetResponse throw a WebException, and nothing here
            // catches it.
            var response = (HttpWebResponse) request.GetResponse();
            var answer = response.GetResponseStream();
            if (answer != null)
            {
                using (var reader = new StreamReader(answer, Encoding.UTF8))
                {
                    var result = reader.ReadToEnd();
                    // The response is closed after reading, and the using block disposes the
                    // reader and its stream.
                    response.Close();
                    return result;
                }
            }
            // The format string has no placeholder, so this returns the literal text unknown.
            return string.Format("unknown", "操作失败");

        }
    }
}
