/*
 * Wraps HttpWebRequest in a single shared helper that POSTs form-encoded data to the server and
 * turns replies into strings or JObjects. Every POST goes through RequestHttp, which adds the
 * device id, app version and offline flag to the body. InitHttpTimer starts Rx loops that send
 * heartbeat, log-push and runwork checks, and RunDeamon switches the check interval after four
 * minutes. Async callbacks and ShowMessage hand results back through the static Operation, so
 * LoadAsyncOperation must have run on the UI thread before them. Connection failures on the main
 * host raise EvtTimeout.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Reactive;
using System.Reactive.Linq;
using System.Text;
using System.Threading;
using System.IO;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;
using LorveZo.Tool.ViewTool;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LorveZo.WpfClient.Transport.ClientService
{
    /// <summary>
    /// HTTP请求
    /// </summary>
    public class HttpBaseHelper
    {
        /// <summary>
        /// Raised on the main host when a request fails with ConnectFailure. It runs synchronously
        /// on the thread that made the failing request, which may be a thread-pool thread rather
        /// than the UI thread.
        /// </summary>
        public event Action EvtTimeout;
        /// <summary>
        /// Static, and shared by every caller through the singleton. It stays null until
        /// LoadAsyncOperation runs, so every Post made through it needs that call first.
        /// </summary>
        private static AsyncOperation Operation { get; set; }
        /// <summary>
        /// Format template for the failure JSON; the doubled braces are escapes for string.Format.
        /// For example, string.Format(JsonErrorResult, "timeout") yields {"result":false,
        /// "data":[], "msg":"timeout"}.
        /// </summary>
        private string JsonErrorResult = @"{{""result"":false, ""data"":[], ""msg"":""{0}""}}";
        /// <summary>
        /// A single stopwatch held by the instance; the private GetHttpData restarts it per call to
        /// time how long the request takes.
        /// </summary>
        private readonly Stopwatch _sw = new Stopwatch();

        /// <summary>
        /// Guards creation of the singleton, and RefreshMessageToServer also locks it, so heartbeat
        /// and log-push calls run one at a time.
        /// </summary>
        private static readonly object SyncObj = new object();
        /// <summary>
        /// Private, so the only way to get an instance is through Instance.
        /// </summary>
        private HttpBaseHelper()
        {
        }

        //同步获取方式
        public static HttpBaseHelper Instance
        {
            get
            {
                // Double-checked locking: the outer test avoids taking the lock once the instance
                // exists. The inner test stops two threads that both saw null from creating two
                // instances.
                if (_instance == null)
                {
                    lock (SyncObj)
                    {
                        if (_instance == null)
                        {
                            _instance = new HttpBaseHelper();
                        }
                    }
                }
                return _instance;
            }
        }

        private static HttpBaseHelper _instance;

        /// <summary>
        /// 创建AsyncOperation，主要用于异步之后会到主线程遇到UI线程调用
        /// </summary>
        public void LoadAsyncOperation()
        {
            // Captures the SynchronizationContext of the calling thread. Calling this on the UI
            // thread lets later Post calls run callbacks and message boxes on that thread.
            Operation = AsyncOperationManager.CreateOperation(this);
            MsgBoxService = new MessageBoxService();
        }

        /// <summary>
        /// Static and assigned only in LoadAsyncOperation; ShowMessage uses it.
        /// </summary>
        public static IMessageBoxService MsgBoxService;
        public void ShowMessage(string msg, string caption = "")
        {
            // A null or empty message is ignored, so nothing is posted and no box appears.
            if (string.IsNullOrEmpty(msg))
                return;
            // Posted rather than called directly so the box is shown on the thread captured by
            // LoadAsyncOperation, whichever thread calls ShowMessage.
            Operation.Post(x => MsgBoxService.Show(msg, caption), null);
        }

        /// <summary>
        /// 定日监听服务器，从开发环境彻底中剥离出来了
        /// </summary>
        public void InitHttpTimer()
        {
            //监听心跳、日志上传
            RefreshMessageToServer(UrlPathInfo.Instance.KeepOnlineUrl);
            // The first heartbeat and log push run synchronously on the caller's thread before any
            // loop starts. Each can block for up to the 70-second timeout that
            // RefreshMessageToServer passes.
            RefreshMessageToServer(UrlPathInfo.Instance.PushlogUrl);

            // Defer builds a fresh Observable.Start on each subscription, so Repeat runs the
            // heartbeat again each time. DelaySubscription waits 60 s before each run, which makes
            // the real period 60 s plus the request time. The loop's subscription is never
            // disposed.
            Observable.Defer(() => Observable.Start(() =>
            {
                RefreshMessageToServer(UrlPathInfo.Instance.KeepOnlineUrl);
            }))
            .DelaySubscription(TimeSpan.FromSeconds(60))
            .Repeat()
            .Subscribe();

            // Same pattern as the heartbeat loop, with a 300-second wait before each log push.
            Observable.Defer(() => Observable.Start(() =>
            {
                RefreshMessageToServer(UrlPathInfo.Instance.PushlogUrl);
            }))
            .DelaySubscription(TimeSpan.FromSeconds(300))
            .Repeat()
            .Subscribe();

            //注:这里要等runwork烟花显示出来，就要等那个点之后马上联网
            RunDeamon();
        }

        /// <summary>
        /// Sends a single heartbeat on demand; it uses the same locked path as the timer loop.
        /// </summary>
        public void KeepOnline()
        {
            RefreshMessageToServer(UrlPathInfo.Instance.KeepOnlineUrl);
        }
        /// <summary>
        /// 保持检测服务器的联网状态
        /// 前4分钟每隔2秒发起一次请求，之后每隔5秒发起一次请求，目的是保服务器断开后能马上检测成功
        /// </summary>
        private void RunDeamon()
        {
            // The outer Start runs at once on the thread pool and returns the subscription of a
            // loop that repeats every 2 s (plus request time). Delay holds that subscription back
            // for four minutes before passing it to the Subscribe handler below.
            Observable.Start<IDisposable>(() =>
            {
                return Observable.Defer(() => Observable.Start(() =>
                {
                    GetRequestJObjectSyncFromRunwork("1");
                }))
                .DelaySubscription(TimeSpan.FromSeconds(2)).Repeat().Subscribe();
            }).Delay(TimeSpan.FromMinutes(4)).Subscribe(p =>
             {
                 // Disposing the 2-second loop's subscription stops it before the 5-second loop
                 // takes over, so the two loops don't both poll.
                 p.Dispose();
                 // Defer is needed so each repeat makes a new request. Observable.Start alone
                 // would run once and then replay its cached result.
                 IObservable<Unit> ob = Observable.Defer(() => Observable.Start(() =>
                 {
                     GetRequestJObjectSyncFromRunwork("2");
                 }));
                 // The 5-second loop runs for the rest of the process; its subscription is not
                 // kept.
                 Observable.Repeat(Observable.DelaySubscription(ob, TimeSpan.FromSeconds(5))).Subscribe();
             });
        }

        /// <summary>
        /// 刷新调用服务器接口
        /// 注意：无返回结果 检测是否在线 上传日志信息等
        /// </summary>
        /// <param name="requestUrl"></param>
        private void RefreshMessageToServer(string requestUrl)
        {
            // Holding SyncObj means the heartbeat and log-push loops, which run on separate pool
            // threads, never send at the same time.
            lock (SyncObj)
            {
                HttpWebRequest myHttpWebRequet = (HttpWebRequest)HttpWebRequest.Create(requestUrl);
                try
                {
                    // Only the request body is written, with a 70-second timeout; no response is
                    // read. The finally block then aborts the request, so the reply is never
                    // looked at.
                    RequestHttp(myHttpWebRequet, timeout: 70000);
                }
                catch (Exception exception)
                {
                    SysLog.AddLog(EnumLogType.Error, string.Format("Exception 监听接口【{0}】，\r\n错误信息：{1}", requestUrl, exception));
                }
                finally
                {
                    if (ConfigManager.Instance.Config.IsDebugMode)
                    {
                        SysLog.AddLog(EnumLogType.Message, $"监听接口【 {requestUrl} 】");
                    }
                    // Runs on success and failure alike, so the request's connection is released
                    // in both cases.
                    myHttpWebRequet.Abort();
                }
            }
        }

        /// <summary>
        /// 获取http请求
        /// </summary>
        /// <param name="inParams"></param>
        /// <param name="theRequestUrl"></param>
        /// <returns></returns>
        private string GetHttpData(string inParams, string theRequestUrl, int timeOut = 0)
        {
            // Parameters come first and the URL second here, which is the reverse of the public
            // GetHttpData(string, string, string) overload.
            HttpWebRequest myHttpWebRequet = (HttpWebRequest)HttpWebRequest.Create(theRequestUrl);
            try
            {
                // Timing starts before the body is written, so the logged time covers connecting,
                // sending and reading.
                _sw.Restart();
                // A timeOut of zero or less lets RequestHttp use its 70000 ms default.
                if (timeOut > 0)
                {
                    RequestHttp(myHttpWebRequet, inParams, timeOut);
                }
                else
                {
                    RequestHttp(myHttpWebRequet, inParams);
                }
                // GetResponse throws a WebException with status ProtocolError for HTTP error
                // codes, so those land in the WebException handler below, not here.
                HttpWebResponse httpResponse = (HttpWebResponse)myHttpWebRequet.GetResponse();
                Stream responseStream = httpResponse.GetResponseStream();
                if (responseStream != null)
                {
                    using (StreamReader streamReader = new StreamReader(responseStream, Encoding.UTF8))
                    {
                        string retString = streamReader.ReadToEnd();
                        httpResponse.Close();
                        return retString;
                    }
                }
                // With no response stream, callers get the failure JSON rather than an empty
                // string.
                return string.Format(JsonErrorResult, @"操作失败");
            }
            catch (WebException webEx)
            {
                // Only ConnectFailure on the main host is logged and raises EvtTimeout; timeouts
                // and other statuses just return the failure JSON.
                if (webEx.Status == WebExceptionStatus.ConnectFailure)
                {
                    if (SystemValue.IsMainHost)
                    {
                        SysLog.AddLog(EnumLogType.Error,
                            "WebException异常：" + webEx.Message + "</br>" + "网络状态：" + webEx.Status + "</br>URL:" +
                            theRequestUrl);
                        if (EvtTimeout != null)
                        {
                            EvtTimeout();
                        }
                    }
                }
                // A 500 is spotted by searching the exception message for "500", not by reading
                // the response's status code.
                if (webEx.Status == WebExceptionStatus.ProtocolError && webEx.Message.Contains("500"))
                {
                    SysLog.AddLog(EnumLogType.Error,
                        "WebException异常：" + webEx.Message + "</br>" + "网络状态：" + webEx.Status + "</br>URL：" +
                        theRequestUrl);
                }
                // The exception message becomes the msg field, falling back to a fixed text only
                // when the message is empty.
                string errorMessage = @"操作失败！";
                if (!string.IsNullOrEmpty(webEx.Message))
                {
                    errorMessage = webEx.Message;
                }
                return string.Format(JsonErrorResult, errorMessage);
            }
            catch (Exception ex)
            {
                // Non-web failures are logged only on the main host, and never for the
                // ScreenMainSeat or CPrintersTaskGetTask URLs.
                if (SystemValue.IsMainHost && !theRequestUrl.Equals(UrlPathInfo.Instance.ScreenMainSeat) && !theRequestUrl.Equals(UrlPathInfo.Instance.CPrintersTaskGetTask))
                {
                    SysLogsManager.Instance.AddError(
                        string.Format("调用接口: {0}{1}错误信息：{2}{1}堆栈：{3}", theRequestUrl, "</br>", ex.Message,
                            ex.StackTrace));
                }
                string errorMessage = @"操作失败！";
                if (!string.IsNullOrEmpty(ex.Message))
                {
                    errorMessage = ex.Message;
                }
                return string.Format(JsonErrorResult, errorMessage);
            }
            finally
            {
                // Logs every call in debug mode, and otherwise only slow ones; for example, a call
                // taking 2500 ms is logged and one taking 1500 ms is not.
                if (ConfigManager.Instance.Config.IsDebugMode || _sw.ElapsedMilliseconds >= 2000)
                {
                    SysLog.AddLog(EnumLogType.Message,
                   $"接口{theRequestUrl} 耗时：【{_sw.ElapsedMilliseconds}毫秒】");
                }
                // Reset leaves the shared stopwatch stopped at zero until the next call restarts
                // it.
                _sw.Reset();
                myHttpWebRequet.Abort();
            }
        }

        /// <summary>
        /// 在线情况检查
        /// </summary>
        private void GetRequestJObjectSyncFromRunwork(string mark)
        {
            // Each check POSTs the usual device parameters to ScreenLoginRunDeamon with a
            // 180-second timeout.
            HttpWebRequest myHttpWebRequet = (HttpWebRequest)HttpWebRequest.Create(UrlPathInfo.Instance.ScreenLoginRunDeamon);

            try
            {
                //这里不判断结果了，只要在线就认为是联网的状态
                RequestHttp(myHttpWebRequet, timeout: 180000);

                // Getting any response at all counts as success. The body is not read, and
                // failures are only logged, never reported back to the caller.
                HttpWebResponse httpResponse = (HttpWebResponse)myHttpWebRequet.GetResponse();
                Stream responseStream = httpResponse.GetResponseStream();
                httpResponse.Close();
            }
            catch (Exception exception)
            {
                SysLog.AddLog(EnumLogType.Error, "Runwork 监听错误信息：" + exception);
            }
            finally
            {
                myHttpWebRequet.Abort();
            }
        }

        /// <summary>
        /// 以同步的方式获取
        /// </summary>
        /// <param name="requestUrl">请求的URL地址</param>
        /// <param name="inParams">参数</param>
        /// <param name="timeOut">请求超时时间，默认70秒(按毫秒算)</param>
        /// <returns></returns>
        public JObject GetRequestJObjectSync(string requestUrl, string inParams = "", int timeOut = 0)
        {
            // With an empty URL no request is made; the failure JSON is parsed and returned at
            // once.
            if (string.IsNullOrEmpty(requestUrl))
            {
                return (JObject)JsonConvert.DeserializeObject(string.Format(JsonErrorResult, @"操作失败"));
            }
            string jsonResult = string.Empty;
            try
            {
                // GetHttpData turns transport errors into failure JSON, so exceptions here come
                // mainly from parsing. Non-JSON text makes DeserializeObject throw, and a JSON
                // array makes the JObject cast throw.
                jsonResult = timeOut > 0 ? GetHttpData(inParams, requestUrl, timeOut) : GetHttpData(inParams, requestUrl);
                // An empty body deserializes to null, which passes the cast, so this returns null
                // rather than a failure object.
                return (JObject)JsonConvert.DeserializeObject(jsonResult);
            }
            catch (Exception e)
            {
                // The raw response is logged alongside the URL and parameters so that the body
                // that failed to parse can be seen.
                SysLogsManager.Instance.AddError(string.Format(@"GetRequestJObjectSync 抛出异常:</br>URL：{0}</br>参数：{1}</br>返回的JSON：{2}</br>错误消息：{3}</br>堆栈：{4}", requestUrl, inParams, jsonResult, e.Message, e.StackTrace));
                string errorMessage = @"操作失败！";
                if (!string.IsNullOrEmpty(e.Message))
                {
                    errorMessage = e.Message;
                }
                return (JObject)JsonConvert.DeserializeObject(string.Format(JsonErrorResult, errorMessage));
            }
        }

        /// <summary>
        /// 以表单方式提交对象的各属性（名=值），同步返回结果字符串
        /// </summary>
        /// <param name="requestUrl">请求的URL地址</param>
        /// <param name="postData">提交的对象，如 new { code = "..." }</param>
        /// <param name="timeOut">请求超时时间，0为默认70秒(按毫秒算)</param>
        public string PostRequest(string requestUrl, object postData, int timeOut = 0)
        {
            // Each public property becomes name=escaped-value, and the pairs are joined with &.
            // For example, new { code = "a b", n = 2 } gives "code=a%20b&n=2". A null property
            // value becomes "code=", because Convert.ToString(null) returns an empty string. The
            // order of the pairs follows GetProperties.
            string inParams = postData == null
                ? string.Empty
                : string.Join("&", postData.GetType().GetProperties()
                    .Select(p => p.Name + "=" + Uri.EscapeDataString(Convert.ToString(p.GetValue(postData, null)))));
            // Returns the raw body text or the failure JSON, unparsed; RequestHttp adds the device
            // fields in front of these pairs.
            return timeOut > 0 ? GetHttpData(inParams, requestUrl, timeOut) : GetHttpData(inParams, requestUrl);
        }

        /// <summary>
        /// 打印机状态监控使用
        /// </summary>
        /// <param name="requestUrl"></param>
        /// <param name="inParams"></param>
        /// <param name="callback"></param>
        public void WorkerManHttpRequestAsync(string requestUrl, string inParams, Action<string> callback)
        {
            // Used by the printer-status workers. The raw string result is handed to the callback,
            // which runs on the thread captured by LoadAsyncOperation.
            HttpWebRequest myHttpWebRequest = (HttpWebRequest)HttpWebRequest.Create(requestUrl);
            // Set only after BeginGetResponse succeeds. Aborting in finally after that would
            // cancel the pending response, so the finally block aborts only when setup failed.
            bool started = false;
            try
            {
                // Writing the body connects to the server synchronously, so connection errors
                // surface here and are caught below, not in the callback.
                RequestHttp(myHttpWebRequest, inParams);
                var tuple = new Tuple<HttpWebRequest, Action<string>, string>(myHttpWebRequest, callback, inParams);
                // The tuple carries the request, the callback and the parameters, so the callback
                // can end the call and log the parameters on failure.
                myHttpWebRequest.BeginGetResponse(WorkerManAsyncCallbackImpl, tuple);
                started = true;
            }
            catch (Exception ex)
            {
                if (SystemValue.IsMainHost)
                {
                    SysLogsManager.Instance.AddError(
                        string.Format("调用接口: {0}{1}错误信息：{2}{1}堆栈：{3}", requestUrl, "</br>", ex.Message,
                            ex.StackTrace));
                }
            }
            finally
            {
                if (ConfigManager.Instance.Config.IsDebugMode)
                {
                    SysLog.AddLog(EnumLogType.Message, $"接口{requestUrl}");
                }
                // On failure the callback is never invoked; the error is only logged, and only on
                // the main host.
                if (!started)
                {
                    myHttpWebRequest.Abort();
                }
            }
        }

        /// <summary>
        /// 打印机状态监控使用
        /// </summary>
        /// <param name="ar"></param>
        private void WorkerManAsyncCallbackImpl(IAsyncResult ar)
        {
            // A state of any other type is ignored, so this method should be paired only with the
            // tuple built in WorkerManHttpRequestAsync.
            var state = ar.AsyncState as Tuple<HttpWebRequest, Action<string>, string>;
            if (state == null) return;
            string resultStr = string.Empty;
            try
            {
                // EndGetResponse rethrows any failure from the request, including HTTP error
                // statuses, and those go to the catch below.
                var webResponse = state.Item1.EndGetResponse(ar);
                var responseStream = webResponse.GetResponseStream();
                if (responseStream != null)
                {
                    using (StreamReader sr = new StreamReader(responseStream))
                    {
                        resultStr = sr.ReadToEnd();
                        webResponse.Close();

                        // The string is captured before posting, so the callback sees the full
                        // body on the captured context.
                        Operation.Post(result => state.Item2(resultStr), null);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, not passed to the caller, so the callback simply never
                // fires. The log text reuses the GetRequestJObjectAsync label.
                SysLogsManager.Instance.AddError(string.Format(@"GetRequestJObjectAsync 抛出异常：</br>{0}</br>参数：{1}</br>返回结果：{2}</br>错误消息：{3}</br>堆栈：{4}", state.Item1.RequestUri, state.Item3, resultStr, ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// 测试连接
        /// </summary>
        /// <param name="theRequestUrl"></param>
        /// <returns></returns>
        public bool IsUrlAccess(string theRequestUrl)
        {
            // An empty URL is logged and counts as unreachable without making a request.
            if (string.IsNullOrEmpty(theRequestUrl))
            {
                SysLogsManager.Instance.AddError(string.Format(@"网站无法访问了, URL为空{0}", theRequestUrl), @"【网站访问】");
                return false;
            }
            // Unlike the other methods this bypasses RequestHttp, so it sends the default method
            // with no device parameters.
            WebRequest webRequest = WebRequest.Create(theRequestUrl);
            try
            {
                // Waits up to 70 seconds before giving up.
                webRequest.Timeout = 70000;
                // GetResponse throws on HTTP error statuses as well as on network errors, so only
                // a successful status returns true.
                webRequest.GetResponse().Close();
                return true;
            }
            catch
            {
                SysLogsManager.Instance.AddError(string.Format(@"网站无法访问了：<br/> URL:{0}", theRequestUrl), @"【网站访问】");
                return false;
            }
        }

        /// <summary>
        /// 异步获取结果
        /// </summary>
        /// <param name="requestUrl"></param>
        /// <param name="inParams"></param>
        /// <param name="callback"></param>
        public void GetRequestJObjectAsync(string requestUrl, string inParams, Action<JObject> callback, Action<Exception> exceptionCallBack = null)
        {
            // Success goes to callback on the thread captured by LoadAsyncOperation. Failures go
            // to exceptionCallBack, which is called directly: on the caller's thread during setup,
            // or on a pool thread from AsyncCallbackImpl.
            HttpWebRequest myHttpWebRequest = (HttpWebRequest)HttpWebRequest.Create(requestUrl);
            bool started = false;
            try
            {
                // The body is written synchronously here, so a ConnectFailure shows up as a
                // WebException in this method rather than in the callback.
                RequestHttp(myHttpWebRequest, inParams);
                var tuple = new Tuple<HttpWebRequest, Action<JObject>, string, Action<Exception>>(myHttpWebRequest, callback, inParams, exceptionCallBack);
                // If BeginGetResponse throws, started stays false and the request is aborted in
                // finally.
                myHttpWebRequest.BeginGetResponse(AsyncCallbackImpl, tuple);
                started = true;
            }
            catch (WebException webEx)
            {
                // The caller's handler runs before the logging, and for every WebException status,
                // not just the ones that are logged.
                if (exceptionCallBack != null)
                {
                    exceptionCallBack(webEx);
                }
                if (webEx.Status == WebExceptionStatus.ConnectFailure)
                {
                    if (SystemValue.IsMainHost)
                    {
                        SysLog.AddLog(EnumLogType.Error, "WebException异常：" + webEx.Message + "</br>" + "网络状态：" + webEx.Status + "</br>URL:" + requestUrl);
                        if (EvtTimeout != null)
                        {
                            EvtTimeout();
                        }
                    }
                }
                if (webEx.Status == WebExceptionStatus.ProtocolError && webEx.Message.Contains("500"))
                {
                    SysLog.AddLog(EnumLogType.Error, "WebException异常：" + webEx.Message + "</br>" + "网络状态：" + webEx.Status + "</br>URL：" + requestUrl);
                }
            }
            catch (Exception ex)
            {
                // Non-web setup errors also reach the handler first; logging then skips the same
                // two URLs as the private GetHttpData.
                if (exceptionCallBack != null)
                {
                    exceptionCallBack(ex);
                }
                if (SystemValue.IsMainHost &&
                    !requestUrl.Equals(UrlPathInfo.Instance.ScreenMainSeat) &&
                    !requestUrl.Equals(UrlPathInfo.Instance.CPrintersTaskGetTask))
                {
                    SysLogsManager.Instance.AddError(string.Format("调用接口: {0}{1}错误信息：{2}{1}堆栈：{3}", requestUrl, "</br>", ex.Message, ex.StackTrace));
                }
            }
            finally
            {
                // In debug mode every call is logged, whether or not setup succeeded.
                if (ConfigManager.Instance.Config.IsDebugMode)
                {
                    SysLog.AddLog(EnumLogType.Message, $"接口{requestUrl}");
                }
                // Aborting only on setup failure leaves a started request running until
                // AsyncCallbackImpl ends it.
                if (!started)
                {
                    myHttpWebRequest.Abort();
                }
            }
        }

        /// <summary>
        /// 异步获取结果
        /// </summary>
        /// <param name="requestUrl"></param>
        /// <param name="inParams"></param>
        /// <param name="callback"></param>
        public void GetRequestJObjectAsync_WithTaskId(string requestUrl, string inParams, Action<JObject, object> callback, object callbackPara, Action<Exception> exceptionCallBack = null)
        {
            // Works like GetRequestJObjectAsync, but callbackPara is carried through and passed
            // back with the result. Callers can use it to tell which request a reply belongs to.
            HttpWebRequest myHttpWebRequest = (HttpWebRequest)HttpWebRequest.Create(requestUrl);
            bool started = false;
            try
            {
                RequestHttp(myHttpWebRequest, inParams);
                // callbackPara rides in Item5 of the tuple, and AsyncCallbackImpl_WithTaskId reads
                // it from there.
                var tuple = new Tuple<HttpWebRequest, Action<JObject, object>, string, Action<Exception>, object>(myHttpWebRequest, callback, inParams, exceptionCallBack, callbackPara);
                myHttpWebRequest.BeginGetResponse(AsyncCallbackImpl_WithTaskId, tuple);
                started = true;
            }
            catch (WebException webEx)
            {
                // Error handling matches GetRequestJObjectAsync; callbackPara is not passed to
                // exceptionCallBack.
                if (exceptionCallBack != null)
                {
                    exceptionCallBack(webEx);
                }
                if (webEx.Status == WebExceptionStatus.ConnectFailure)
                {
                    if (SystemValue.IsMainHost)
                    {
                        SysLog.AddLog(EnumLogType.Error, "WebException异常：" + webEx.Message + "</br>" + "网络状态：" + webEx.Status + "</br>URL:" + requestUrl);
                        if (EvtTimeout != null)
                        {
                            EvtTimeout();
                        }
                    }
                }
                if (webEx.Status == WebExceptionStatus.ProtocolError && webEx.Message.Contains("500"))
                {
                    SysLog.AddLog(EnumLogType.Error, "WebException异常：" + webEx.Message + "</br>" + "网络状态：" + webEx.Status + "</br>URL：" + requestUrl);
                }
            }
            catch (Exception ex)
            {
                if (exceptionCallBack != null)
                {
                    exceptionCallBack(ex);
                }
                if (SystemValue.IsMainHost &&
                    !requestUrl.Equals(UrlPathInfo.Instance.ScreenMainSeat) &&
                    !requestUrl.Equals(UrlPathInfo.Instance.CPrintersTaskGetTask))
                {
                    SysLogsManager.Instance.AddError(string.Format("调用接口: {0}{1}错误信息：{2}{1}堆栈：{3}", requestUrl, "</br>", ex.Message, ex.StackTrace));
                }
            }
            finally
            {
                if (ConfigManager.Instance.Config.IsDebugMode)
                {
                    SysLog.AddLog(EnumLogType.Message, string.Format(@"接口{0}", requestUrl));
                }
                if (!started)
                {
                    myHttpWebRequest.Abort();
                }
            }
        }

        /// <summary>
        /// 对请求建值
        /// </summary>
        /// <param name="request"></param>
        /// <param name="inParams"></param>
        /// <param name="timeout"></param>
        private void RequestHttp(HttpWebRequest request, string inParams = "", int timeout = 70000)
        {
            // The body is encoded as UTF-8 and its byte count, not its character count, goes into
            // ContentLength.
            Encoding encoding = Encoding.UTF8;
            // Every request built here is a POST; the public GetHttpData overload is the only path
            // that uses other methods.
            request.Method = "post";
            // The timeout in milliseconds, 70000 unless the caller passes one; it applies to
            // GetRequestStream and GetResponse.
            request.Timeout = timeout;
            //同一个HttpWebRequest最多能创建两个连接，所以不能使用KeepAlive否则后续无法建立连接
            request.KeepAlive = false;
            // Requests use HTTP/1.0, together with KeepAlive off.
            request.ProtocolVersion = HttpVersion.Version10;
            //开启支持TLS 1.0及TLS 1.2
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls | SecurityProtocolType.Tls12;
            // This value is set in the Accept header; the request's UserAgent is left unset.
            request.Accept = @"Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.1;" +
                                @"Csharp;  LORVEZO API; YN_PROJECT)";
            // Matches the name=value&name=value body built below.
            request.ContentType = @"application/x-www-form-urlencoded";

            // The device fields always come first, then the offline flag, then any caller
            // parameters. For example, when online with inParams "a=1", the body is
            // device_sid=<GUID>&version=<AppVersion>&offline=0&a=1; with empty inParams the
            // trailing "&a=1" is left off. Caller values are not escaped here.
            var postData = string.Format("{0}&offline={1}{2}", GetDeviceInfo(), SystemValue.IsOnline ? 0 : 1,
                string.IsNullOrEmpty(inParams) ? string.Empty : "&" + inParams);
            byte[] data = encoding.GetBytes(postData);
            // ContentLength must be set before GetRequestStream, because the header is sent when
            // the stream opens.
            request.ContentLength = data.Length;
            // Opening the request stream is where the connection is made, so a connection failure
            // throws from here into the caller's catch.
            Stream stream = request.GetRequestStream();
            stream.Write(data, 0, data.Length);
            stream.Close();
        }

        /// <summary>
        /// Gives the device_sid and version pair that starts every body RequestHttp builds.
        /// </summary>
        private static string GetDeviceInfo()
        {
            return string.Format(@"device_sid={0}&version={1}", ConfigManager.Instance.Config.GUID, SystemValue.AppVersion);
        }

        /// <summary>
        /// 异步回调处理
        /// </summary>
        /// <param name="ar"></param>
        private void AsyncCallbackImpl(IAsyncResult ar)
        {
            // Unpacks the tuple from GetRequestJObjectAsync: request, success callback, parameters
            // and optional exception callback.
            var state = ar.AsyncState as Tuple<HttpWebRequest, Action<JObject>, string, Action<Exception>>;

            if (state == null) return;
            string resultStr = string.Empty;
            try
            {
                var webResponse = state.Item1.EndGetResponse(ar);
                var responseStream = webResponse.GetResponseStream();
                if (responseStream != null)
                {
                    using (StreamReader sr = new StreamReader(responseStream))
                    {
                        resultStr = sr.ReadToEnd();
                        webResponse.Close();
                        // A JSON array or invalid text throws here and goes to the exception
                        // callback, so the success callback never fires for such a body.
                        JObject jObj = (JObject)JsonConvert.DeserializeObject(resultStr);
                        // jObj is captured so the posted delegate gets the parsed object on the
                        // captured context. If Operation is null, this throws and is handled as a
                        // failure.
                        Operation.Post(result => state.Item2(jObj), null);
                    }
                }
            }
            catch (Exception ex)
            {
                // Called directly on this pool thread, not posted, so handlers that touch the UI
                // must marshal themselves.
                if (state.Item4 != null)
                {
                    state.Item4(ex);
                }
                SysLogsManager.Instance.AddError(string.Format(@"GetRequestJObjectAsync 抛出异常：</br>{0}</br>参数：{1}</br>返回结果：{2}</br>错误消息：{3}</br>堆栈：{4}", state.Item1.RequestUri, state.Item3, resultStr, ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// 异步回调处理
        /// </summary>
        /// <param name="ar"></param>
        private void AsyncCallbackImpl_WithTaskId(IAsyncResult ar)
        {
            // Same as AsyncCallbackImpl, except that Item5 holds the caller's value, which is
            // passed back to the success callback.
            var state = ar.AsyncState as Tuple<HttpWebRequest, Action<JObject, object>, string, Action<Exception>, object>;

            if (state == null) return;
            string resultStr = string.Empty;
            try
            {
                var webResponse = state.Item1.EndGetResponse(ar);
                var responseStream = webResponse.GetResponseStream();
                if (responseStream != null)
                {
                    using (StreamReader sr = new StreamReader(responseStream))
                    {
                        resultStr = sr.ReadToEnd();
                        webResponse.Close();
                        JObject jObj = (JObject)JsonConvert.DeserializeObject(resultStr);
                        // Both the parsed object and the caller's value are captured into the
                        // posted delegate.
                        Operation.Post(result => state.Item2(jObj, state.Item5), null);
                    }
                }
            }
            catch (Exception ex)
            {
                if (state.Item4 != null)
                {
                    state.Item4(ex);
                }
                SysLogsManager.Instance.AddError(string.Format(@"GetRequestJObjectAsync 抛出异常：</br>{0}</br>参数：{1}</br>返回结果：{2}</br>错误消息：{3}</br>堆栈：{4}", state.Item1.RequestUri, state.Item3, resultStr, ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// 处理xmpp消息
        /// </summary>
        /// <param name="theRequestUrl"></param>
        /// <param name="inParams"></param>
        public void HandleXmppMessage(string theRequestUrl, string inParams)
        {
            // The body is always written, but the response is read and logged only in debug mode.
            // Otherwise started stays false and the finally block aborts the request right after
            // sending.
            HttpWebRequest myHttpWebRequet = (HttpWebRequest)HttpWebRequest.Create(theRequestUrl);
            bool started = false;
            try
            {
                RequestHttp(myHttpWebRequet, inParams);
                // Debug mode decides whether XmppAsyncCallbackImpl gets the request. The request
                // itself is passed as the state so the callback can end it.
                if (ConfigManager.Instance.Config.IsDebugMode)
                {
                    myHttpWebRequet.BeginGetResponse(XmppAsyncCallbackImpl, myHttpWebRequet);
                    started = true;
                }
            }
            catch (WebException webEx)
            {
                if (webEx.Status == WebExceptionStatus.ConnectFailure)
                {
                    if (SystemValue.IsMainHost)
                    {
                        SysLog.AddLog(EnumLogType.Error,
                            "XMPP WebException异常：" + webEx.Message + "</br>"
                            + "网络状态：" + webEx.Status + "</br>");
                        if (EvtTimeout != null)
                        {
                            EvtTimeout();
                        }
                    }
                }
                if (webEx.Status == WebExceptionStatus.ProtocolError && webEx.Message.Contains("500"))
                {
                    SysLog.AddLog(EnumLogType.Error,
                        "XMPP WebException异常：" + webEx.Message + "</br>"
                        + "网络状态：" + webEx.Status + "</br>");
                }
            }
            catch (Exception ex)
            {
                if (SystemValue.IsMainHost)
                {
                    SysLogsManager.Instance.AddError(string.Format("XMPP 接口,错误信息：{0}{1}堆栈：{2}", ex.Message,
                        "</br>", ex.StackTrace));
                }
            }
            finally
            {
                // Outside debug mode, or when setup fails, the request is aborted here.
                if (!started)
                {
                    myHttpWebRequet.Abort();
                }
            }
        }

        /// <summary>
        /// 收到XMPP消息异步回调处理
        /// </summary>
        /// <param name="ar"></param>
        private void XmppAsyncCallbackImpl(IAsyncResult ar)
        {
            // Debug mode is checked again when the response arrives; if it has been turned off by
            // then, the method returns before EndGetResponse.
            if (!ConfigManager.Instance.Config.IsDebugMode)
                return;
            // The state is the request itself, not a tuple, as passed by HandleXmppMessage.
            WebRequest webRequest = ar.AsyncState as WebRequest;
            if (webRequest == null) return;

            WebResponse webResponse;
            try
            {
                // An EndGetResponse failure is logged with its message and ends the callback; it
                // does not reach the caller.
                webResponse = webRequest.EndGetResponse(ar);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(string.Format("XMPP 接口,错误信息：{0}", ex.Message));
                return;
            }
            var responseStream = webResponse.GetResponseStream();
            if (responseStream != null)
            {
                using (StreamReader sr = new StreamReader(responseStream))
                {
                    string resultStr = sr.ReadToEnd();
                    webResponse.Close();
                    SysLogsManager.Instance.AddLogs(string.Format("【 XMPP 】处理结果：\r\n{0}", resultStr));
                }
            }
            else
            {
                SysLogsManager.Instance.AddLogs(@"【 XMPP 】处理结果：无响应");
            }
        }

        /// <summary>
        /// Separate from the RequestHttp path: it adds no device fields and no offline flag, times
        /// out after 30 s and uses the caller's HTTP method. Its argument order is url, params,
        /// method. Any failure is written to the console and returns an empty string, not failure
        /// JSON.
        /// </summary>
        public string GetHttpData(string requestUrl, string paramsStr, string methodType)
        {
            HttpWebRequest request = null;
            try
            {
                // Creating the request inside try means a malformed URL also returns an empty
                // string instead of throwing.
                request = (HttpWebRequest)WebRequest.Create(requestUrl);
                Encoding encoding = Encoding.UTF8;
                request.Method = methodType;
                // 30 seconds, shorter than the 70-second default RequestHttp uses.
                request.Timeout = 30000;
                request.KeepAlive = false;
                request.Accept = "image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, application/x-shockwave-flash, application/x-silverlight, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, application/x-ms-application, application/x-ms-xbap, application/vnd.ms-xpsdocument, application/xaml+xml, application/x-silverlight-2-b1, */*";
                request.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                // GET and DELETE, in any letter case, are sent without a body, because
                // HttpWebRequest rejects writing a body for GET. Any other method has paramsStr
                // written as UTF-8.
                if (!methodType.Equals("GET", StringComparison.OrdinalIgnoreCase) && !methodType.Equals("DELETE", StringComparison.OrdinalIgnoreCase))
                {
                    byte[] data = encoding.GetBytes(paramsStr);
                    request.ContentLength = data.Length;
                    request.GetRequestStream().Write(data, 0, data.Length);
                }
                // HTTP error statuses throw here and end up as an empty string, the same result as
                // a missing response stream.
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                Stream resultStream = response.GetResponseStream();
                if (resultStream == null) return string.Empty;
                using (StreamReader streamReader = new StreamReader(resultStream, encoding))
                {
                    string retString = streamReader.ReadToEnd();
                    request.Abort();
                    response.Close();
                    return retString;
                }
            }
            catch (Exception ex)
            {
                // The failure goes only to the console; callers can't tell an error from an empty
                // body.
                Console.WriteLine(ex.Message);
                return string.Empty;
            }
            finally
            {
                if (request != null)
                {
                    request.Abort();
                }
            }
        }
    }
}
