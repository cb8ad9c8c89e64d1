/*
 * Small string helpers. One rewrites or adds a url query parameter holding Base64 text, and the
 * others parse numeric strings and fall back to zero. ReplaceUrlParamValue encodes its value and
 * hands GetUrls a pattern and a replacement. GetUrls then either rewrites the matched span or
 * appends the parameter to the query.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace LorveZo.Tool.Common
{
    public class StringHelper
    {
        /// <summary>  
        /// 替换URLs中参数的值  
        /// </summary>  
        /// <param name="pageUrl">URL</param>  
        /// <param name="strReplaceUrl">参数值</param>  
        /// <returns></returns>  
        public static string ReplaceUrlParamValue(string pageUrl, string strReplaceUrl)
        {
            // The lookbehind anchors just after ?url= or &url=, and the greedy span runs to the
            // last "&token". The match consumes "&token" and the replacement puts it back.
            string pattern = @"(?<=[?&]url=)([\w\W]*)\&token";
            // The bytes that get Base64-encoded depend on Encoding.Default.
            string imgBase64 = Convert.ToBase64String(Encoding.Default.GetBytes(strReplaceUrl));
            return GetUrls(pattern, pageUrl, imgBase64 + "&token", "url");
        }

        /// <summary>  
        /// 替换URLs中指定参数的值  
        /// </summary>  
        /// <param name="pattern">匹配模式  </param>  
        /// <param name="pageUrl">目标URLs  </param>  
        /// <param name="page">替换页  </param>  
        /// <param name="parm">参数  </param>  
        /// <returns></returns>  
        private static string GetUrls(string pattern, string pageUrl, string page, string parm)
        {
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
            if (regex.IsMatch(pageUrl))
            {
                pageUrl = regex.Replace(pageUrl, page);
            }
            else
            {
                // With no match, the parameter is appended instead. With value V, "a.aspx" becomes
                // "a.aspx?url=V&token" and "a.aspx?x=1" becomes "a.aspx?x=1&url=V&token".
                string UrlQuery = pageUrl.IndexOf('?') >= 0 ? pageUrl.Substring(pageUrl.IndexOf('?')) : string.Empty;
                if (String.IsNullOrEmpty(UrlQuery))
                    pageUrl = pageUrl + "?" + parm + "=" + page;
                else
                    pageUrl = pageUrl + "&" + parm + "=" + page;
            }
            return pageUrl;
        }

        public static string GetProduct(string dishesCount, string dishPrice)
        {
            double dCount = 0;
            bool res = double.TryParse(dishesCount, out dCount);
            if (res)
            {
                double dPrice = 0;
                res = double.TryParse(dishPrice, out dPrice);
                if (res)
                {
                    // The product is rounded to two decimals with Math.Round's default
                    // half-to-even mode, so "3" and "2.5" give "7.5". If either string fails to
                    // parse, the result is "0".
                    return Math.Round((dCount*dPrice), 2).ToString();
                }
            }
            return "0";
        }

        public static double GetDoubleFromString(string doubleString)
        {
            if (string.IsNullOrEmpty(doubleString))
            {
                return 0;
            }
            else
            {
                double toDouble = 0;
                if (double.TryParse(doubleString, out toDouble))
                {
                    return toDouble;
                }
                return 0;
            }
        }
    }
}
