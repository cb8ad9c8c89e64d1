/*
 * Sends caller-built parameter strings to the addTempGoodsAttr and addTempComponents endpoints
 * under GlobalConfig.Instance.CloudIp, and turns each JSON reply into a model plus a status and
 * message. Both methods read the reply as ResponseResult<object>, then deserialize its Data a
 * second time into the target type. They are static and never touch the singleton exposed by
 * Instance. Failures, including exceptions from the request or from JSON parsing, come back as a
 * null model with GetTempGoodKindStatus.Unknown instead of being thrown.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.PayModel;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Service.Core.Helpers;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport;
using LorveZo.WpfClient.Transport.ClientService;

namespace LorveZo.SqlServiceHelper.Services
{
    public class GoodsRemoteService
    {
        private static readonly object SyncObj = new object();
        /// <summary>
        /// Timeout value passed unchanged to GetRequestJObjectSync by both methods.
        /// </summary>
        static int _timeOut = 5000;
        private static GoodsRemoteService _instance;
        private GoodsRemoteService() { }
        public static GoodsRemoteService Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both passed the outer test from
                // creating separate instances.
                if (_instance == null)
                {
                    lock (SyncObj)
                    {
                        if (_instance == null)
                        {
                            _instance = new GoodsRemoteService();
                        }
                    }
                }
                return _instance;
            }
        }
        public static TempGoodKindModel GetTempFoodKind(string @params, out GetTempGoodKindStatus payStatus, out string error)
        {
            try
            {
                var url = string.Format("{0}/rest/CGoodsV2/addTempGoodsAttr", GlobalConfig.Instance.CloudIp);
                // If the helper returns null, the ToString call below throws and the catch reports
                // Unknown.
                var jObj = HttpBaseHelper.Instance.GetRequestJObjectSync(url, @params, _timeOut);
                var result = JsonConvert.DeserializeObject<ResponseResult<object>>(jObj.ToString());
                if (result != null)
                {
                    // A Data string of two characters or fewer, such as {} or [], counts as empty
                    // and yields Unknown with the server's message.
                    if (result.Data != null && result.Data.ToString().Length > 2)
                    {
                        var data = JsonConvert.DeserializeObject<TempGoodKindModel>(result.Data.ToString());
                        // GetFailed is reported only when Data is present but deserializes to
                        // null.
                        payStatus = data != null ? GetTempGoodKindStatus.GetOk : GetTempGoodKindStatus.GetFailed;
                        error = result.Msg;
                        return data;
                    }
                    error = result.Msg;
                    payStatus = GetTempGoodKindStatus.Unknown;
                    return null;
                }
                error = "数据解析失败";
                payStatus = GetTempGoodKindStatus.Unknown;
                return null;
            }
            catch (Exception ex)
            {
                payStatus = GetTempGoodKindStatus.Unknown;
                error = ex.Message;
                return null;
            }
        }
        public static TempGoodSetModel GetTempFoodSet(string @params, out GetTempGoodKindStatus payStatus, out string error)
        {
            try
            {
                var url = string.Format("{0}/rest/CGoodsV2/addTempComponents", GlobalConfig.Instance.CloudIp);
                var jObj = HttpBaseHelper.Instance.GetRequestJObjectSync(url, @params, _timeOut);
                var result = JsonConvert.DeserializeObject<ResponseResult<object>>(jObj.ToString());
                if (result != null)
                {
                    if (result.Data != null && result.Data.ToString().Length > 2)
                    {
                        var data = JsonConvert.DeserializeObject<TempGoodSetModel>(result.Data.ToString());
                        payStatus = data != null ? GetTempGoodKindStatus.GetOk : GetTempGoodKindStatus.GetFailed;
                        error = result.Msg;
                        return data;
                    }
                    error = result.Msg;
                    payStatus = GetTempGoodKindStatus.Unknown;
                    return null;
                }
                error = "数据解析失败";
                payStatus = GetTempGoodKindStatus.Unknown;
                return null;
            }
            catch (Exception ex)
            {
                payStatus = GetTempGoodKindStatus.Unknown;
                error = ex.Message;
                // Only this method logs its exception; GetTempFoodKind returns the message without
                // logging.
                SysLogsManager.Instance.AddLogs(string.Format("GetTempFoodSet 异常：{0}", ex.Message));
                return null;
            }
        }
    }
}
