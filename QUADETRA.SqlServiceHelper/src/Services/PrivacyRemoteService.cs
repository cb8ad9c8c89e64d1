/*
 * Calls the batchPullPhoneNumber endpoint under the cloud address with the caller's parameter
 * string. It returns the reply as PrivacyReturn, along with a RemoteAccessStatuses flag and the
 * server message. The reply is read as ResponseResult<object>, and its Data is deserialized a
 * second time. Any exception becomes Failed with the exception text.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.DataTransportObject.PayModel;
using LorveZo.Service.Core.Helpers;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport;
using LorveZo.WpfClient.Transport.ClientService;

namespace LorveZo.SqlServiceHelper.Services
{
    public class PrivacyRemoteService
    {
        /// <summary>
        /// Twice the 5000 that GoodsRemoteService passes to the same helper call.
        /// </summary>
        static int _timeOut = 10000;
        public static PrivacyReturn GetPrivateNumbers(string @params, out RemoteAccessStatuses payStatus, out string error)
        {
            try
            {
                var url = string.Format("{0}/rest/MTPlatform/batchPullPhoneNumber", GlobalConfig.Instance.CloudIp);
                var jObj = HttpBaseHelper.Instance.GetRequestJObjectSync(url, @params, _timeOut);
                var result = JsonConvert.DeserializeObject<ResponseResult<object>>(jObj.ToString());
                // Logs the url and server message on every call, whether or not it
                // succeeds.
                SysLogsManager.Instance.AddLogs(string.Format("GetPrivateNumbers，%%%% 返回消息：{0}，接口：{1}", result != null ? result.Msg : null, url));
                if (result != null)
                {
                    // A Data string no longer than two characters, such as {}, is treated as no
                    // data and reported as Failed.
                    if (result.Data!=null&& result.Data.ToString().Length > 2)
                    {
                        var data = JsonConvert.DeserializeObject<PrivacyReturn>(result.Data.ToString());
                        // Ok is set as soon as Data is long enough, so a Data that deserializes to
                        // null still returns Ok with a null model.
                        payStatus = RemoteAccessStatuses.Ok;
                        error = result.Msg;
                        return data;
                    }
                    else
                    {
                        error = result.Msg;
                        payStatus = RemoteAccessStatuses.Failed;
                        return null;
                    }
                }
                else
                {
                    error = "数据解析失败";
                    payStatus = RemoteAccessStatuses.Failed;
                    return null;
                }
            }
            catch (Exception ex)
            {
                payStatus = RemoteAccessStatuses.Failed;
                error = ex.Message;
                return null;
            }
        }
    }
}
