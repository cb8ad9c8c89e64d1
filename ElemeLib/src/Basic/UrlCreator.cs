/*
 * Builds a signed request URL for an API path and returns the caller's parameters separately as a
 * request body. Each call starts from the consumer key and a fresh timestamp and combines them
 * with the user parameters into string A. It then chains A through B and C into a signature, which
 * the final URL carries alongside the base parameters only. GetFinalUrl_Special instead moves the
 * user parameters into the URL and signature, and it empties the caller's dictionary as it does
 * so.
 */
using System.Collections.Generic;

namespace ElemeLib.Basic
{
    public class UrlCreator
    {
        /// <summary>
        /// 无版本号的apistr传入
        /// requestBody 是url中最后一部分拼好的字符串，在请求类型为POST/PUT时作为body
        /// </summary>
        /// <param name="apiStr"></param>
        /// <param name="userParamsDic"></param>
        /// <param name="requestBody"></param>
        /// <returns></returns>
        public string GetFinalUrl(string apiStr, Dictionary<string, string> userParamsDic, out string requestBody)
        {
            //第一步：设置基础参数
            Dictionary<string, string> allParamsDic = new Dictionary<string, string>();
            allParamsDic.Add("consumer_key", ElemeConfigHelper.consumer_key);
            // The timestamp is taken per call, so two URLs built for identical parameters still
            // differ and are signed separately.
            allParamsDic.Add("timestamp", ElemeHelper.GetTimeStamp());
            //第二步 合并用户参数并编码A
            string stringA = ElemeHelper.GetStringA(allParamsDic, userParamsDic);
            //第三步 拼接 并编码 得到B
            string stringB = ElemeHelper.GetStringB(ElemeConfigHelper.BASE_URL, apiStr, stringA, ElemeConfigHelper.consumer_secret);
            //第四步 字符串C
            string stringC = ElemeHelper.GetStringC(stringB);
            //第五步 C的MD5值 
            string sigature = ElemeHelper.CalcSignature(stringC);
            //第六步 生成最终url
            string finalUrl = ElemeHelper.GetFinalUrl(ElemeConfigHelper.BASE_URL, apiStr, allParamsDic, sigature);
            // The body is built from the user parameters alone, because an empty base dictionary
            // is passed; consumer_key and timestamp travel only in the URL.
            requestBody = ElemeHelper.GetStringA(new Dictionary<string, string>(), userParamsDic);
            return finalUrl;
        }

        /// <summary>
        /// 特殊
        /// 无版本号的apistr传入
        /// requestBody 是url中最后一部分拼好的字符串，在请求类型为POST/PUT时作为body
        /// </summary>
        /// <param name="apiStr"></param>
        /// <param name="userParamsDic"></param>
        /// <param name="requestBody"></param>
        /// <returns></returns>
        public string GetFinalUrl_Special(string apiStr, Dictionary<string, string> userParamsDic, out string requestBody)
        {
            //第一步：设置基础参数
            Dictionary<string, string> allParamsDic = new Dictionary<string, string>();
            allParamsDic.Add("consumer_key", ElemeConfigHelper.consumer_key);
            allParamsDic.Add("timestamp", ElemeHelper.GetTimeStamp());
            //第二步 合并用户参数并编码A
            foreach (var item in userParamsDic)
            {
                // Dictionary.Add throws ArgumentException if the caller supplies a key named
                // consumer_key or timestamp.
                allParamsDic.Add(item.Key, item.Value);
            }
            // This clears the caller's own dictionary, so its contents are gone once the method
            // returns.
            userParamsDic.Clear();
            // With the user dictionary now empty, string A comes entirely from allParamsDic, which
            // already holds the user values.
            string stringA = ElemeHelper.GetStringA(allParamsDic, userParamsDic);
            //第三步 拼接 并编码 得到B
            string stringB = ElemeHelper.GetStringB(ElemeConfigHelper.BASE_URL, apiStr, stringA, ElemeConfigHelper.consumer_secret);
            //第四步 字符串C
            string stringC = ElemeHelper.GetStringC(stringB);
            //第五步 C的MD5值 
            string sigature = ElemeHelper.CalcSignature(stringC);
            //第六步 生成最终url
            string finalUrl = ElemeHelper.GetFinalUrl(ElemeConfigHelper.BASE_URL, apiStr, allParamsDic, sigature);
            // Both dictionaries are empty here, so the body does not repeat the parameters already
            // placed in the URL.
            requestBody = ElemeHelper.GetStringA(new Dictionary<string, string>(), userParamsDic);
            return finalUrl;
        }


    }
}
