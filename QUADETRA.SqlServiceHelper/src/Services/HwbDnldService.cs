/*
 * Asks the cloud backend for a list of video URLs and reports the outcome through two out
 * parameters instead of exceptions. The reply is parsed into a ResponseResult whose Data is an
 * object array, and each element is turned into a string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorveZo.DataTransportObject.PayModel;
using LorveZo.Service.Core.Helpers;
using LorveZo.WpfClient.Transport.ClientService;

namespace LorveZo.SqlServiceHelper.Services
{
    /// <summary>
    /// 云端后台相关
    /// </summary>
    public class HwbDnldService
    {
        #region Private Fields

        /// <summary>
        /// Timeout handed to the HTTP helper for the video request. Its unit is whatever
        /// HttpBaseHelper expects.
        /// </summary>
        private static int _timeOut = 5000;

        #endregion        

        #region Public Methods


        /// <summary>
        /// 视频资源
        /// </summary>
        public static List<string> GetDownloadUrl(string @params, out bool isSuccess, out string error)
        {
            try
            {
                var url = string.Format("{0}/rest/CMerchants/get_video", GlobalConfig.Instance.CloudIp);
                var result = HttpBaseHelper.Instance.GetRequestJObjectSync(url, @params, _timeOut);
                // Converting the reply to text lets Newtonsoft.Json map it onto the typed
                // ResponseResult. A null reply from the helper throws here and is reported through
                // the catch.
                var downloadQr = JsonConvert.DeserializeObject<ResponseResult<object[]>>(result.ToString());
                if (downloadQr != null)
                {
                    // A successful reply returns a list, which is empty when Data is null or
                    // empty. Every failure path returns null, so callers can check either
                    // isSuccess or null.
                    if (downloadQr.Result)
                    {
                        isSuccess = true;
                        error = "";
                        List<string> urls = new List<string>();
                        if (downloadQr.Data != null && downloadQr.Data.Any())
                        {
                            var tempUrls = downloadQr.Data.ToList();
    
                            // ToString turns each array element into text. For plain JSON strings
                            // that text is the URL itself.
                            tempUrls.ForEach(it => urls.Add(it.ToString()));
                        }
                        return urls;
                    }
                    else
                    {
                        isSuccess = false;
                        error = downloadQr.Msg;
                        return null;
                    }
                }
                else
                {
                    isSuccess = false;
                    error = "数据解析失败";
                    return null;
                }
            }
            catch (Exception ex)
            {
                isSuccess = false;
                error = ex.Message;
                return null;
            }
        }
        #endregion
    }
}
