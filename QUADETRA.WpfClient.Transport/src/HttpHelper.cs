/*
 * Sends form-encoded HTTP POST requests for the client and returns the reply as text, as a JObject
 * or as a deserialized type. The public Get* methods check the URL and then call GetHttpData.
 * GetHttpData has RequestHttp set up the request and write the body: device id, version and
 * offline flag, followed by the caller's parameters. It then reads the UTF-8 reply and logs
 * failures and slow calls. Instance calls go through one lazily created singleton and share its
 * one stopwatch and its EvtTimeout event. The static Create*HttpResponse helpers build standalone
 * GET or POST requests and return the raw response, which GetResponseString reads back as UTF-8
 * text.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.IO;

namespace LorveZo.WpfClient.Transport.ClientService
{
    public class HttpHelper
    {
        /// <summary>
        /// Created once by Instance; the private constructor keeps other code from making more
        /// instances.
        /// </summary>
        private static HttpHelper _instance;
        private static readonly object SyncObj = new object();
        /// <summary>
        /// Raised by GetHttpData on a connection failure, only while SystemValue.IsMainHost is
        /// true; subscribers receive no arguments.
        /// </summary>
        public event Action EvtTimeout;
        /// <summary>
        /// Shared by every caller of the singleton. It is restarted at the start of each request in
        /// GetHttpData and reset in that method's finally block.
        /// </summary>
        private readonly Stopwatch _sw = new Stopwatch();

        private HttpHelper() { }

        /// <summary>
        /// Composite format with escaped braces. string.Format puts the message into msg, giving
        /// {"result":false, "data":[], "msg":"..."}, so callers can parse a failure like a normal
        /// reply.
        /// </summary>
        private string JsonErrorResult = "{{\"result\":false, \"data\":[], \"msg\":\"{0}\"}}";

        public static HttpHelper Instance
        {
            get
            {
                // Double-checked locking: the outer check skips the lock once the instance exists,
                // and the inner one stops two threads that both saw null from each building an
                // instance.
                if (_instance == null)
                {
                    lock (SyncObj)
                    {
                        if (_instance == null)
                        {
                            _instance = new HttpHelper();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Posts inParams to requestUrl with the 70000 ms default timeout and parses the reply as a
        /// JObject. A null or empty URL returns the parsed error template instead of throwing.
        /// Network errors from GetHttpData propagate. A reply that cannot be parsed is logged with
        /// its URL, parameters and raw text, then rethrown.
        /// </summary>
        public JObject GetRequestJObjectSync(string requestUrl, string inParams = "")
        {
            if (string.IsNullOrEmpty(requestUrl))
            {
                return (JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(string.Format(JsonErrorResult, "操作失败，请求的url不能为null"));
            }
            string data = string.Empty;
            data = GetHttpData(inParams, requestUrl); //获取HTTP响应流
            try
            {
                // The cast throws InvalidCastException when the reply is valid JSON but not an
                // object, for example an array; that case also lands in the catch below.
                return (JObject)(Newtonsoft.Json.JsonConvert.DeserializeObject(data));
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(string.Format("GetRequestJObjectSync 抛出异常:</br>URL：{0}</br>参数：{1}</br>返回的JSON：{2}</br>错误消息：{3}</br>堆栈：{4}", requestUrl, inParams, data, ex.Message, ex.StackTrace));
                throw (ex);
            }
        }

        /// <summary>
        /// Same flow as GetRequestJObjectSync but with SystemValue.PayQueryTimeout as the timeout.
        /// If that value is zero or below, GetHttpData falls back to the 70000 ms default.
        /// </summary>
        public JObject GetRequestJObjectSyncWithTimeout(string requestUrl, string inParams = "")
        {
            if (string.IsNullOrEmpty(requestUrl))
            {
                return (JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(string.Format(JsonErrorResult, "操作失败，请求的url不能为null"));
            }
            string data = string.Empty;
            data = GetHttpData(inParams, requestUrl, SystemValue.PayQueryTimeout); //获取HTTP响应流
            try
            {
                return (JObject)(Newtonsoft.Json.JsonConvert.DeserializeObject(data));
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(string.Format("GetRequestJObjectSync 抛出异常:</br>URL：{0}</br>参数：{1}</br>返回的JSON：{2}</br>错误消息：{3}</br>堆栈：{4}", requestUrl, inParams, data, ex.Message, ex.StackTrace));
                throw (ex);
            }
        }

        /// <summary>
        /// Returns the raw reply text; a null or empty URL yields an empty string rather than an
        /// error.
        /// </summary>
        public string GetRequestStringSync(string requestUrl, string inParams = "")
        {
            if (string.IsNullOrEmpty(requestUrl))
            {
                return "";
            }
            return GetHttpData(inParams, requestUrl); //获取HTTP响应流
        }

        /// <summary>
        /// 带超时的 调用
        /// </summary>
        /// <param name="requestUrl"></param>
        /// <param name="inParams"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public string GetRequestStringSync2(string requestUrl, string inParams = "", int timeout = 0)
        {
            // A timeout of 0 (the default) or below leaves RequestHttp's 70000 ms default in
            // effect.
            if (string.IsNullOrEmpty(requestUrl))
            {
                return "";
            }
            return GetHttpData(inParams, requestUrl, timeout); //获取HTTP响应流
        }

        /// <summary>
        /// Unlike the JObject overloads, an empty URL throws here, because the error template
        /// cannot be turned into an arbitrary T.
        /// </summary>
        public T GetRequestJObjectSync<T>(string requestUrl, string inParams = "")
        {
            if (string.IsNullOrEmpty(requestUrl))
            {
                throw new Exception("操作失败，请求的url不能为null");
            }
            string data = string.Empty;
            data = GetHttpData(inParams, requestUrl); //获取HTTP响应流
            try
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(data);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(string.Format("GetRequestJObjectSync 抛出异常:</br>URL：{0}</br>参数：{1}</br>返回的JSON：{2}</br>错误消息：{3}</br>堆栈：{4}", requestUrl, inParams, data, ex.Message, ex.StackTrace));
                throw (ex);
            }
        }

        /// <summary>
        /// Creates the request and lets RequestHttp configure it and write the body, then reads the
        /// whole reply as UTF-8. If the response has no stream, the formatted error template text
        /// is returned. All exceptions are rethrown after any logging. The finally block logs slow
        /// or debug-mode timings and aborts the request.
        /// </summary>
        private string GetHttpData(string inParams, string theRequestUrl, int timeout = 0)
        {
            var request = (HttpWebRequest)WebRequest.Create(theRequestUrl);
            try
            {
                _sw.Restart();
                // When no positive timeout is given, RequestHttp's own 70000 ms default applies,
                // so both branches end up with a timeout.
                if (timeout > 0)
                {
                    RequestHttp(request, inParams, timeout);
                }
                else
                {
                    RequestHttp(request, inParams);
                }
                var response = (HttpWebResponse)request.GetResponse();
                Stream myResponseStream = response.GetResponseStream();
                if (myResponseStream != null)
                {
                    // 获取HTTP返回数据
                    using (StreamReader myStreamReader = new StreamReader(myResponseStream, Encoding.UTF8))
                    {
                        string retString = myStreamReader.ReadToEnd();
                        // Closing the response releases the connection before returning; the using
                        // block also disposes the reader.
                        response.Close();
                        myStreamReader.Close();
                        return retString;
                    }
                }
                else
                {
                    return string.Format(JsonErrorResult, "操作失败");
                }
            }
            catch (WebException wex)
            {
                // A connection failure is logged, and EvtTimeout raised, only on the main host; on
                // other hosts it is just rethrown.
                if (wex.Status == WebExceptionStatus.ConnectFailure)
                {
                    if (SystemValue.IsMainHost)
                    {
                        SysLog.AddLog(EnumLogType.Error, string.Format("WebException异常：{0}{1}网络状态：{2}{1}URL:{3}", wex.Message, "</br>", wex.Status, theRequestUrl));
                        if (EvtTimeout != null)
                            EvtTimeout();
                    }
                }

                // Only protocol errors whose message contains "500" are logged here; other HTTP
                // error statuses are rethrown without a log entry.
                if (wex.Status == WebExceptionStatus.ProtocolError && wex.Message.Contains("500"))
                {
                    SysLog.AddLog(EnumLogType.Error, string.Format("WebException异常：{0}{1}网络状态：{2}{1}URL：{3}", wex.Message, "</br>", wex.Status, theRequestUrl));
                }
                throw wex;
            }
            catch (Exception ex)
            {
                // Other errors are logged only on the main host, and never for requests to the two
                // URLs compared here.
                if (SystemValue.IsMainHost && !theRequestUrl.Equals(UrlPathInfo.Instance.ScreenMainSeat) && !theRequestUrl.Equals(UrlPathInfo.Instance.CPrintersTaskGetTask))
                {
                    SysLogsManager.Instance.AddError(string.Format("调用接口: {0}{1}错误信息：{2}{1}堆栈：{3}", theRequestUrl, "</br>", ex.Message, ex.StackTrace));
                }
                throw ex;
            }
            finally
            {
                // Example: a call taking 2350 ms is logged even outside debug mode; one taking 800
                // ms is logged only when IsDebugMode is true.
                if (ConfigManager.Instance.Config.IsDebugMode || _sw.ElapsedMilliseconds >= 2000)
                    SysLog.AddLog(EnumLogType.Debug, string.Format("接口{0} 耗时：【{1}毫秒】", theRequestUrl, _sw.ElapsedMilliseconds));
                _sw.Reset();
                // Abort runs on every path, including after an exception, so the request is ended
                // whether or not the reply was read.
                request.Abort();
            }
        }

        /// <summary>
        /// Sets up a POST over HTTP/1.0 with keep-alive off, so each call opens a new connection,
        /// then writes the form body. It must run before GetResponse, because the body has to be
        /// written first.
        /// </summary>
        private void RequestHttp(HttpWebRequest request, string inParams = "", int timeout = 70000)
        {
            Encoding encoding = Encoding.UTF8;
            request.Method = "post";
            request.Timeout = timeout; //设置连接超时
            request.KeepAlive = false; // 请求完毕之后断开连接
            request.ProtocolVersion = HttpVersion.Version10; // 设置使用http1.0协议进行请求

            // OR-assignment keeps any protocols already enabled. ServicePointManager makes this
            // setting apply to the whole process.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls | SecurityProtocolType.Tls12;
            request.Accept = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.1;Csharp;  LORVEZO API; YN_PROJECT)";
            request.ContentType = "application/x-www-form-urlencoded"; //设置内容格式
            // 版本
            string reqText = string.Format("{0}&offline={1}{2}", GetDeviceInfo(), SystemValue.IsOnline ? 0 : 1, string.IsNullOrEmpty(inParams) ? string.Empty : "&" + inParams);
            // The body built above starts with device_sid and version, then offline=0 when online
            // or 1 when offline, then the caller's parameters after '&' if there are any. For
            // example, inParams "a=1" gives "device_sid=...&version=...&offline=0&a=1". Nothing is
            // URL-encoded here, so inParams must arrive already encoded.
            byte[] requestParams = encoding.GetBytes(reqText); //传递请求的参数
            // ContentLength is the UTF-8 byte count, not the character count, so multibyte
            // characters are counted correctly.
            request.ContentLength = requestParams.Length; //设置Post数据长度
            Stream requestStream = request.GetRequestStream(); //new 流，写入Post数据
            requestStream.Write(requestParams, 0, requestParams.Length);
            requestStream.Close();
        }

        /// <summary>
        /// 获取终端信息
        /// </summary>
        /// <returns></returns>
        private static string GetDeviceInfo()
        {
            // GUID and version are inserted as they are, without URL encoding.
            return string.Format("device_sid={0}&version={1}", ConfigManager.Instance.Config.GUID, SystemValue.AppVersion);
        }

        /// <summary>
        /// 创建GET方式的HTTP请求
        /// </summary>
        /// <param name="url">请求的URL</param>
        /// <param name="timeout">请求的超时时间</param>
        /// <param name="userAgent">请求的客户端浏览器信息，可以为空</param>
        /// <param name="cookies">随同HTTP请求发送的Cookie信息，如果不需要身份验证可以为空</param>
        /// <returns></returns>
        public static HttpWebResponse CreateGetHttpResponse(string url, int timeout, string userAgent, CookieCollection cookies)
        {
            // For https URLs, assigns CheckValidationResult as the process-wide certificate
            // callback, which then governs later requests in the process too, and switches to
            // HTTP/1.0. The caller owns the returned response and must close it.
            HttpWebRequest request = null;
            //如果是发送HTTPS请求
            if (url.StartsWith("https", StringComparison.OrdinalIgnoreCase))
            {
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CheckValidationResult);
                request = WebRequest.Create(url) as HttpWebRequest;
                request.ProtocolVersion = HttpVersion.Version10;
            }
            else
            {
                request = WebRequest.Create(url) as HttpWebRequest;
            }
            request.Method = "GET";

            if (cookies != null)
            {
                request.CookieContainer = new CookieContainer();
                request.CookieContainer.Add(cookies);
            }
            // GetResponse throws a WebException for error status codes instead of returning a
            // response.
            return request.GetResponse() as HttpWebResponse;
        }

        /// <summary>
        /// 创建POST方式的HTTP请求
        /// </summary>
        /// <param name="url">请求的URL</param>
        /// <param name="parameters">随同请求POST的参数名称及参数值字典</param>
        /// <param name="cookies">随同HTTP请求发送的Cookie信息，如果不需要身份验证可以为空</param>
        /// <returns></returns>
        public static HttpWebResponse CreatePostHttpResponse(string url, IDictionary<string, string> parameters, CookieCollection cookies = null)
        {
            // Joins the dictionary into key=value pairs separated by '&' and posts them as UTF-8;
            // a null or empty dictionary sends no body. The caller must dispose the returned
            // response.
            HttpWebRequest request = null;
            //如果是发送HTTPS请求
            if (url.StartsWith("https", StringComparison.OrdinalIgnoreCase))
            {
                request = WebRequest.Create(url) as HttpWebRequest;
            }
            else
            {
                request = WebRequest.Create(url) as HttpWebRequest;
            }
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";

            if (cookies != null)
            {
                request.CookieContainer = new CookieContainer();
                request.CookieContainer.Add(cookies);
            }
            //如果需要POST数据
            if (!(parameters == null || parameters.Count == 0))
            {
                StringBuilder buffer = new StringBuilder();
                // i only records whether the first pair has been written; after that it stays 1,
                // so each later pair gets a leading '&'. For example, {a:1, b:2} gives "a=1&b=2".
                int i = 0;
                foreach (string key in parameters.Keys)
                {
                    if (i > 0)
                    {
                        // Keys and values are appended without URL encoding.
                        buffer.AppendFormat("&{0}={1}", key, parameters[key]);
                    }
                    else
                    {
                        buffer.AppendFormat("{0}={1}", key, parameters[key]);
                        i++;
                    }
                }
                byte[] data = System.Text.Encoding.UTF8.GetBytes(buffer.ToString());
                // The body is written before GetResponse; disposing the stream finishes the body
                // so the request can be sent.
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
            }
            string[] values = request.Headers.GetValues("Content-Type");
            return request.GetResponse() as HttpWebResponse;
        }

         /// <summary>
        /// 创建POST方式的HTTP请求
        /// </summary>
        /// <param name="url">请求的URL</param>
        /// <param name="data">随同请求POST的数据</param>
        /// <param name="cookies">随同HTTP请求发送的Cookie信息，如果不需要身份验证可以为空</param>
        /// <returns></returns>
        public static HttpWebResponse CreatePostHttpResponse(string url, string data, CookieCollection cookies = null)
        {
            // Same as the dictionary overload, but posts data exactly as given, so it must already
            // be form-encoded; null or empty data sends no body.
            HttpWebRequest request = null;
            //如果是发送HTTPS请求
            if (url.StartsWith("https", StringComparison.OrdinalIgnoreCase))
            {
                request = WebRequest.Create(url) as HttpWebRequest;
            }
            else
            {
                request = WebRequest.Create(url) as HttpWebRequest;
            }
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";

            if (cookies != null)
            {
                request.CookieContainer = new CookieContainer();
                request.CookieContainer.Add(cookies);
            }
            //如果需要POST数据
            if (!string.IsNullOrEmpty(data))
            {
                byte[] body = System.Text.Encoding.UTF8.GetBytes(data);
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
            }
            string[] values = request.Headers.GetValues("Content-Type");
            return request.GetResponse() as HttpWebResponse;
        }

        /// <summary>
        /// 接收HTTP返回的数据
        /// </summary>
        /// <param name="webresponse">The webresponse.</param>
        /// <returns></returns>
        public static string GetResponseString(HttpWebResponse webresponse)
        {
            // Reads the whole body as UTF-8 whatever charset the response declares; disposing the
            // stream ends reading of the response body.
            using (Stream s = webresponse.GetResponseStream())
            {
                StreamReader reader = new StreamReader(s, Encoding.UTF8);
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// 验证证书
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="certificate">The certificate.</param>
        /// <param name="chain">The chain.</param>
        /// <param name="errors">The errors.</param>
        /// <returns>验证结果</returns>
        private static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            // Accepts a certificate only when the platform reported no policy errors; a name
            // mismatch or an untrusted chain returns false, which makes the request fail.
            if (errors == SslPolicyErrors.None)
            {
                return true;
            }
            return false;
        }
    }
}
