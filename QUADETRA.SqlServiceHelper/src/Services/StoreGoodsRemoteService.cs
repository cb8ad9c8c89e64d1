/*
 * Wraps five cloud calls under the CStorageLockers path of GlobalConfig.Instance.CloudIp:
 * addStorageLockers, takeOut, getList, getTakeOutList and storageCount. Each method sends the
 * caller's parameter string with a 10000 timeout and reads the reply as ResponseResult<object>. It
 * then logs the raw reply, url and parameters to SysLogsManager and deserializes Data into its own
 * return type. Null replies, short Data and exceptions all become Failed with a null model. The
 * methods are static and independent, so no call order is needed, and none of them uses the
 * Instance singleton.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.Member;
using LorveZo.DataTransportObject.PayModel;
using LorveZo.Service.Core.Helpers;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport;
using LorveZo.WpfClient.Transport.ClientService;

namespace LorveZo.SqlServiceHelper.Services
{
    public class StoreGoodsRemoteService
    {
        /// <summary>
        /// Lock that guards the first creation of the singleton in Instance.
        /// </summary>
        private static readonly object SyncObj = new object();
        /// <summary>
        /// Timeout passed unchanged to GetRequestJObjectSync by every method here.
        /// </summary>
        static int _timeOut = 10000;
        private static StoreGoodsRemoteService _instance;
        private StoreGoodsRemoteService() { }
        public static StoreGoodsRemoteService Instance
        {
            get
            {
                // Double-checked creation under SyncObj, as in GoodsRemoteService; the static
                // methods never read the instance.
                if (_instance == null)
                {
                    lock (SyncObj)
                    {
                        if (_instance == null)
                        {
                            _instance = new StoreGoodsRemoteService();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Only this method also requires the reply's Result flag to be true; a reply with data but
        /// Result false is reported as Failed with the server message.
        /// </summary>
        public static StoreGoodsReturn AddStoreGoods(string @params, out RemoteAccessStatuses payStatus, out string error)
        {
            try
            {
                // Unlike the other remote services, these paths have no /rest segment before the
                // controller name.
                var url = string.Format("{0}/CStorageLockers/addStorageLockers", GlobalConfig.Instance.CloudIp);
                var jObj = HttpBaseHelper.Instance.GetRequestJObjectSync(url, @params, _timeOut);
                var result = JsonConvert.DeserializeObject<ResponseResult<object>>(jObj.ToString());
                // The log entry is written only after the reply has been deserialized, so a reply
                // that fails to parse goes straight to the catch and is not logged; each entry
                // carries the full parameter string.
                SysLogsManager.Instance.AddLogs(string.Format("AddStoreGoods，%%%% 返回内容：{0}，接口：{1}，参数：{2}", jObj.ToString(), url, @params));
                if (result != null)
                {
                    // Data of two characters or fewer, such as {} or [], counts as empty and is
                    // reported as Failed.
                    if (result.Result && result.Data != null && result.Data.ToString().Length > 2)
                    {
                        var data = JsonConvert.DeserializeObject<StoreGoodsReturn>(result.Data.ToString());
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
                // Network errors and malformed JSON both land here; the message is returned but
                // not logged.
                payStatus = RemoteAccessStatuses.Failed;
                error = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Same flow as AddStoreGoods except that the Result flag is ignored, so only the length of
        /// Data decides between Ok and Failed.
        /// </summary>
        public static TakeoutGoodsReturn TakeOutStoreGoods(string @params, out RemoteAccessStatuses payStatus, out string error)
        {
            try
            {
                var url = string.Format("{0}/CStorageLockers/takeOut", GlobalConfig.Instance.CloudIp);
                var jObj = HttpBaseHelper.Instance.GetRequestJObjectSync(url, @params, _timeOut);
                var result = JsonConvert.DeserializeObject<ResponseResult<object>>(jObj.ToString());
                SysLogsManager.Instance.AddLogs(string.Format("TakeOutStoreGoods，%%%% 返回内容：{0}，接口：{1}，参数：{2}", jObj.ToString(), url, @params));
                if (result != null)
                {
                    // A reply with Result false but Data longer than two characters is still
                    // treated as Ok.
                    if (result.Data != null && result.Data.ToString().Length > 2)
                    {
                        var data = JsonConvert.DeserializeObject<TakeoutGoodsReturn>(result.Data.ToString());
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

        /// <summary>
        /// Returns the records from getList; a null model with Failed means the reply was missing,
        /// could not be parsed, threw, or had Data of at most two characters.
        /// </summary>
        public static StoreRecordsReturn GetStoreRecords(string @params, out RemoteAccessStatuses payStatus, out string error)
        {
            try
            {
                var url = string.Format("{0}/CStorageLockers/getList", GlobalConfig.Instance.CloudIp);
                var jObj = HttpBaseHelper.Instance.GetRequestJObjectSync(url, @params, _timeOut);
                var result = JsonConvert.DeserializeObject<ResponseResult<object>>(jObj.ToString());
                // Logs the whole raw reply, so large record lists produce equally large log
                // entries.
                SysLogsManager.Instance.AddLogs(string.Format("GetStoreRecords，%%%% 返回内容：{0}，接口：{1}，参数：{2}", jObj.ToString(), url, @params));
                if (result != null)
                {
                    if (result.Data != null && result.Data.ToString().Length > 2)
                    {
                        var data = JsonConvert.DeserializeObject<StoreRecordsReturn>(result.Data.ToString());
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

        /// <summary>
        /// Reads the getTakeOutList reply into TakeoutListReturn, with the same Data length rule
        /// and no Result check.
        /// </summary>
        public static TakeoutListReturn GetTakeoutList(string @params, out RemoteAccessStatuses payStatus, out string error)
        {
            try
            {
                var url = string.Format("{0}/CStorageLockers/getTakeOutList", GlobalConfig.Instance.CloudIp);
                var jObj = HttpBaseHelper.Instance.GetRequestJObjectSync(url, @params, _timeOut);
                var result = JsonConvert.DeserializeObject<ResponseResult<object>>(jObj.ToString());
                SysLogsManager.Instance.AddLogs(string.Format("GetTakeoutList，%%%% 返回内容：{0}，接口：{1}，参数：{2}", jObj.ToString(), url, @params));
                if (result != null)
                {
                    if (result.Data != null && result.Data.ToString().Length > 2)
                    {
                        var data = JsonConvert.DeserializeObject<TakeoutListReturn>(result.Data.ToString());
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
        /// <summary>
        /// Reads storageCount into StorageCountReturn; a reply whose Data is {} carries no fields
        /// and is reported as Failed, not as a zero count.
        /// </summary>
        public static StorageCountReturn GetStorageCount(string @params, out RemoteAccessStatuses payStatus, out string error)
        {
            try
            {
                var url = string.Format("{0}/CStorageLockers/storageCount", GlobalConfig.Instance.CloudIp);
                var jObj = HttpBaseHelper.Instance.GetRequestJObjectSync(url, @params, _timeOut);
                var result = JsonConvert.DeserializeObject<ResponseResult<object>>(jObj.ToString());
                SysLogsManager.Instance.AddLogs(string.Format("GetStorageCount，%%%% 返回内容：{0}，接口：{1}，参数：{2}", jObj.ToString(), url, @params));
                if (result != null)
                {
                    if (result.Data != null && result.Data.ToString().Length > 2)
                    {
                        var data = JsonConvert.DeserializeObject<StorageCountReturn>(result.Data.ToString());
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
                // As in the other four methods, the exception text is the only trace of the
                // failure, and no log entry is written here.
                payStatus = RemoteAccessStatuses.Failed;
                error = ex.Message;
                return null;
            }
        }
    }
}
