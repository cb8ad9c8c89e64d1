/*
 * Builds the URLs the Meida module calls: a signed API URL for each request, plus the store
 * binding and unbinding page URLs assembled from MeidaConfigHelper settings. GetFinalUrl merges
 * fixed common parameters with the caller's, gets the signature and the query string from
 * MeidaHelper.GetSign, and appends the signature. The two page builders return an empty string
 * when a required setting is missing; otherwise they also write the URL back into
 * MeidaConfigHelper before returning it.
 */
using System.Collections.Generic;
using LorveZo.Tool.Config;

namespace WpfClient.Modules.MeiDa
{
    public class MeidaUrlCreator
    {
        /// <summary>
        /// 生成带通用参数和签名的接口完整Url
        /// </summary>
        /// <param name="apiStr"></param>
        /// <param name="userParamsDic"></param>
        /// <returns></returns>
        public static string GetFinalUrl(string apiStr, Dictionary<string, string> userParamsDic)
        {
            #region 现时通用参数
            Dictionary<string, string> commParamsDic = new Dictionary<string, string>(); //url通用参数列表
            // The token is read from SystemValue on every call, so URLs built before the token is
            // set carry whatever value it holds at that moment.
            commParamsDic.Add("appAuthToken", SystemValue.MeidaToken); //通用参数：访问Token
            commParamsDic.Add("charset", MeidaConfigHelper.CHARSET); //通用参数：编码方式
            // The timestamp is taken on each call, so each URL is signed for the moment it was
            // built.
            commParamsDic.Add("timestamp", MeidaHelper.GetTimeStamp()); //通用参数：时间戳
            #endregion

            #region 生成sign签名 + baseParams
            string baseParams = ""; 
            // GetSign receives both dictionaries and returns the signature, and through its out
            // parameter the query string that the signature is appended to.
            string mySign = MeidaHelper.GetSign(commParamsDic, userParamsDic, out baseParams);
            #endregion
             
            #region 生成返回Url
            string commUrl = string.Format("{0}&sign={1}", baseParams, mySign);

            // Example: base URL + "/dish/updateCat" + "?" + the query parameters + "&sign=" + the
            // signature. Callers pass API paths that begin with "/".
            string returnUrl = string.Format("{0}{1}?{2}", MeidaConfigHelper.API_BASEURL, apiStr, commUrl); //此格式测试通过
            #endregion

            return returnUrl;
        }

        #region 获取门店系统完整地址
        /// <summary>
        /// 门店系统绑定地址：
        /// {UISDK_BASEURL}{UISDK_PATH}?developerId=..&amp;businessId=..&amp;ePoiId=..&amp;signKey=..&amp;eName=..&amp;callbackUrl=..
        /// </summary>
        /// <returns></returns>
        public static string GetStoreMapFullUrl()
        {
            // Returns "" when any checked setting is empty, so callers test for an empty string
            // rather than null.
            if (string.IsNullOrEmpty(MeidaConfigHelper.UISDK_BASEURL) || string.IsNullOrEmpty(MeidaConfigHelper.UISDK_PATH) ||
                string.IsNullOrEmpty(MeidaConfigHelper.DEVELOPER_ID) ||
                string.IsNullOrEmpty(MeidaConfigHelper.EPOI_ID) || string.IsNullOrEmpty(MeidaConfigHelper.SIGN_KEY) || 
                string.IsNullOrEmpty(MeidaConfigHelper.EPOI_NAME) || string.IsNullOrEmpty(MeidaConfigHelper.CALLBACK_URL))
                return "";
            else
            {
                // Only callbackUrl is URL-encoded, with UTF-8, because it is itself a URL nested
                // inside this query string; the other values are inserted as they are.
                string fullUrl = string.Format("{0}{1}?developerId={2}&businessId={3}&ePoiId={4}&signKey={5}&eName={6}&callbackUrl={7}", 
                                    MeidaConfigHelper.UISDK_BASEURL, MeidaConfigHelper.UISDK_PATH, 
                                    MeidaConfigHelper.DEVELOPER_ID, MeidaConfigHelper.BUSINESS_ID, 
                                    MeidaConfigHelper.EPOI_ID, MeidaConfigHelper.SIGN_KEY, 
                                    MeidaConfigHelper.EPOI_NAME, 
                                    MeidaHelper.UrlEncode(MeidaConfigHelper.CALLBACK_URL, System.Text.Encoding.UTF8));
                // Stores the result in MeidaConfigHelper as well as returning it.
                MeidaConfigHelper.Store_Map_Full_Url = fullUrl;
                return fullUrl;
            }
        }
        #endregion

        #region 获取解绑门店完整地址
        /// <summary>
        /// 解绑商家
        /// {UISDK_BASEURL}{UISDK_UNBOUND_PATH}?signKey=..&amp;businessId=..&amp;appAuthToken=..
        /// </summary>
        /// <returns></returns>
        public static string GetStoreUnboundFullUrl()
        {
            // The access token is required, so the unbinding URL can only be built after a token
            // has been set.
            if (string.IsNullOrEmpty(MeidaConfigHelper.UISDK_BASEURL) || string.IsNullOrEmpty(MeidaConfigHelper.UISDK_UNBOUND_PATH) ||
                string.IsNullOrEmpty(MeidaConfigHelper.DEVELOPER_ID) ||
                string.IsNullOrEmpty(MeidaConfigHelper.SIGN_KEY) || 
                string.IsNullOrEmpty(SystemValue.MeidaToken)) 
                return "";
            else
            {
                string fullUrl = string.Format("{0}{1}?signKey={2}&businessId={3}&appAuthToken={4}",
                                    MeidaConfigHelper.UISDK_BASEURL, MeidaConfigHelper.UISDK_UNBOUND_PATH,
                                    MeidaConfigHelper.SIGN_KEY,
                                    MeidaConfigHelper.BUSINESS_ID,
                                    SystemValue.MeidaToken);
                // Stores the result in MeidaConfigHelper as well as returning it.
                MeidaConfigHelper.Store_map_Unbound_Url = fullUrl;
                return fullUrl;
            }
        }
        #endregion
    }
}
