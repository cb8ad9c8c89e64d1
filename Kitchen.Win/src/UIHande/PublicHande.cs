/*
 * Collects the helpers the kitchen client uses to call the ordering system. LinkAddress builds an
 * HTTP URL from an IP and ServerPort, and HttpPost sends a form body and returns the response
 * text. The JSON, timestamp and colour helpers convert what comes back. A WebException becomes
 * null and a JSON parse failure becomes a default value, so callers test results rather than
 * catch.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Media;
using Newtonsoft.Json;

namespace Kitchen.Win.UIHande
{
    /// <summary>
    /// 公共处理类: 接口地址、HTTP请求、Json、时间戳、颜色
    /// </summary>
    public static class PublicHande
    {
        /// <summary>
        /// 点餐系统接口端口(配置项 ServerPort, 默认6380)
        /// </summary>
        public static int ServerPort = int.Parse(ConfigurationManager.AppSettings["ServerPort"] ?? "6380");

        /// <summary>
        /// 拼接接口地址
        /// </summary>
        /// <param name="_IP">点餐系统IP</param>
        /// <param name="_Address">接口名</param>
        public static string LinkAddress(string _IP, string _Address)
        {
            return string.Format("http://{0}:{1}/{2}", _IP, ServerPort, _Address);
        }

        /// <summary>
        /// POST表单数据, 请求失败返回null
        /// </summary>
        /// <param name="_Url">地址</param>
        /// <param name="_PostString">表单内容</param>
        /// <param name="_IsLog">失败时是否写日志</param>
        public static string HttpPost(string _Url, string _PostString, bool _IsLog = true)
        {
            try
            {
                byte[] data = Encoding.UTF8.GetBytes(_PostString ?? "");
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_Url);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = data.Length;
                // A ten-second limit, in milliseconds, on getting the request stream and the
                // response.
                request.Timeout = 10000;
                using (Stream stream = request.GetRequestStream())
                    stream.Write(data, 0, data.Length);
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    return reader.ReadToEnd();
            }
            catch (WebException ex)
            {
                // Only WebException is caught, which includes timeouts, refused connections and
                // error status codes; other exceptions reach the caller. The log goes to a Log
                // folder under the current directory, one file per day.
                if (_IsLog)
                {
                    Directory.CreateDirectory("Log");
                    File.AppendAllText(Path.Combine("Log", DateTime.Now.ToString("yyyyMMdd") + ".log"),
                        string.Format("{0} {1} {2}\r\n", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), _Url, ex.Message));
                }
                return null;
            }
        }

        /// <summary>
        /// Json反序列化, 内容无法解析返回默认值
        /// </summary>
        public static T JsonDeserialize<T>(string _Json)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(_Json);
            }
            catch (JsonException)
            {
                // default(T) is null for reference types and zero or false for value types, so
                // callers cannot tell malformed input from JSON that holds that value.
                return default(T);
            }
        }

        /// <summary>
        /// Json序列化
        /// </summary>
        public static string JsonSerialize(object _Obj)
        {
            return JsonConvert.SerializeObject(_Obj);
        }

        /// <summary>
        /// Unix时间戳(秒)转本地时间
        /// </summary>
        public static DateTime StampToDateTime(string _TimeStamp)
        {
            DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // The stamp is in seconds, not milliseconds: "60" gives one minute past the epoch in
            // UTC, which is then converted to local time. A non-numeric string makes long.Parse
            // throw.
            return start.AddSeconds(long.Parse(_TimeStamp)).ToLocalTime();
        }

        /// <summary>
        /// 颜色字符串(#AARRGGBB)转颜色
        /// </summary>
        public static Color ToColor(string _Colour)
        {
            // Accepts any string the WPF ColorConverter understands, #AARRGGBB included, and
            // unboxes the result.
            return (Color)ColorConverter.ConvertFromString(_Colour);
        }
    }
}
