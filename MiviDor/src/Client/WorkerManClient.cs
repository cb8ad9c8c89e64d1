/*
 * Keeps one TCP client to a relay server on port 8283 and ends every message, in both directions,
 * with a "<separator>" marker. Received bytes go through a stateful UTF-8 decoder and are buffered
 * until a chunk ends with the marker, then split into JSON messages. Receipt messages drive the
 * connect-then-login handshake. Relay messages are posted to an HTTP endpoint, and its reply is
 * split and written back to the socket. The login token from an HTTP call is kept for outgoing
 * "say" messages, and appState gates pings and sends.
 */
using System;
using Newtonsoft.Json;
using System.Text;
using System.Threading;
using LorveZo.Tool.Config;
using LorveZo.DataTransportObject.WorkerMan;
using LorveZo.DataTransportObject.UrlPath;
using Newtonsoft.Json.Linq;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;
namespace MiviDor.Client
{
    /// <summary>
    /// 工人的Socket客户端
    /// </summary>
    public class WorkerManClient
    {
        /// <summary>
        /// Static lock that serializes OnReceive, so the per-instance buffer and decoder are never
        /// used by two callbacks at once.
        /// </summary>
        private static readonly object ReceiveMsgLock = new object();
        private readonly ClientBase _client;
        private readonly string _relayManUrl;
        private string strIp;
        /// <summary>
        /// ConnectToWorkMan connects to whatever this holds and replaces it with a fixed fallback
        /// address after a failed attempt.
        /// </summary>
        public string IP
        {
            get { return strIp; }
            set { strIp = value; }
        }
        private readonly ushort intPort = 8283;
        private static object obj_Root = new object();
        private AppState appState = AppState.Stoped;
        private const string SEPARATOR = "<separator>";
        private static WorkerManClient instance;
        /// <summary>
        /// Set by SendLoginRequest from the login reply and embedded in outgoing "say" messages;
        /// null until a login request succeeds in reading it.
        /// </summary>
        private string _token;
        /// <summary>
        /// Holds text from chunks that did not end with the separator until a chunk that does
        /// completes them.
        /// </summary>
        private readonly StringBuilder _msgBuffer = new StringBuilder();
        /// <summary>
        /// A Decoder keeps an incomplete multi-byte sequence between calls, so a UTF-8 character
        /// split across two packets still decodes correctly.
        /// </summary>
        private readonly Decoder _utf8Decoder = Encoding.UTF8.GetDecoder();

        #region 构造函数，属性
        /// <summary>
        /// Unlike SubMachineSocket's constructor this one does not connect; ConnectToWorkMan must
        /// be called separately.
        /// </summary>
        private WorkerManClient()
        {
            _client = new ClientBase
            {
                KeepAliveTime = 5000,
                KeepAliveInterval = 1000
            };

            _client.OnPrepareConnect += OnPrepareConnect;
            _client.OnConnect += OnConnect;
            _client.OnSend += OnSend;
            _client.OnReceive += OnReceive;
            _client.OnClose += OnClose;
            _client.OnError += OnError;

            // Built once at construction from the base path current at that moment.
            _relayManUrl = string.Format("{0}worker_man/ReceiveMsg/instantMsg", UrlPathInfo.Instance.UrlBasePath);

        }

        public static WorkerManClient Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (obj_Root)
                    {
                        if (instance == null)
                        {
                            instance = new WorkerManClient();
                        }
                    }
                }
                return instance;
            }
        }
        #endregion
        /// <summary>
        /// 连接socket
        /// </summary>
        /// <returns></returns>
        public bool ConnectToWorkMan()
        {
            try
            {
                if (appState == AppState.Started) return true;
                var res = _client.Connetion(strIp, intPort, false);
                // A refused connection sets Lost rather than Stoped; both differ from Started, so
                // pings and sends are skipped and the next call retries.
                SetAppState(res ? AppState.Started : AppState.Lost);
                if (!res)
                {
                    // After a failed attempt the configured IP is replaced, so the next
                    // ConnectToWorkMan targets the fallback address.
                    strIp = "203.0.113.15";
                    SysLogsManager.Instance.AddLogs("【 WorkerMan 】连接失败");
                    return false;
                }
            }
            catch (System.Net.Sockets.SocketException e)
            {
                SetAppState(AppState.Stoped);
                strIp = "203.0.113.15";
                SysLogsManager.Instance.AddLogs("【 WorkerMan 】连接失败" + e.Message + strIp);
                return false;
            }
            return true;
        }

        #region 各种SOCKET事件
        private HandleResult OnReceive(ClientBase sender, IntPtr pData, int length)
        {
            try
            {
                lock (ReceiveMsgLock)
                {
                    var buffer = new byte[length];
                    System.Runtime.InteropServices.Marshal.Copy(pData, buffer, 0, length);
                    var chars = new char[_utf8Decoder.GetCharCount(buffer, 0, length)];
                    _utf8Decoder.GetChars(buffer, 0, length, chars, 0);
                    var str = new string(chars);
                    // A chunk not ending with the marker is buffered whole. For example
                    // "{a}<separator>{b" is stored; the next chunk "}<separator>" completes it,
                    // and the combined text splits into "{a}" and "{b}".
                    if (!str.EndsWith(SEPARATOR))
                    {
                        _msgBuffer.Append(str);
                        return HandleResult.Ok;
                    }
                    if (_msgBuffer.Length > 0)
                    {
                        _msgBuffer.Append(str);
                        str = _msgBuffer.ToString();
                    }

                    // RemoveEmptyEntries drops the empty piece after the final marker.
                    var jsonStr = str.Split(new[] { SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
                    _msgBuffer.Clear();
                    foreach (var s in jsonStr)
                    {
                        // Messages are handled synchronously inside the lock; an exception from
                        // one skips the rest of this batch.
                        HandleReceivedMsg(s.Trim());
                    }
                    return HandleResult.Ok;
                }
            }
            catch (Exception ex)
            {
                // The buffer is cleared on failure so broken partial text is not prepended to the
                // next message.
                _msgBuffer.Clear();
                SysLogsManager.Instance.AddLogs($"WorkerMan 收消息异常:{ex.Message}{ex.Source}");
                return HandleResult.Ok;
            }

        }

        private void HandleReceivedMsg(string jStr)
        {
            var result = JsonConvert.DeserializeObject<MsgResponseModel>(jStr);
            // Pong replies to pings are dropped before debug logging.
            if (result.Content != null && result.Content.Action == "pong") return; //收到服务器pong
            if (ConfigManager.Instance.Config.IsDebugMode)
            {
                SysLogsManager.Instance.AddLogs("【 WorkerMan 】收到消息：\r\n" + jStr + "\r\n \r\n");
            }
            // Only the receipt and relay types are acted on; a relay message is URL-encoded as the
            // msg parameter and its HTTP reply goes to SendMsgToWorkerMan.
            switch (result.MessageType)
            {
                case "receipt":
                    var status = result.Status; //receipt（回执消息格式）
                    var action = result.Content != null ? result.Content.Action : ""; //登陆或退出
                    #region 回执操作--开
                    //回执操作--开
                    if (action.Equals("connect"))
                    {
                        if (status.Equals("success"))
                        {
                            SysLogsManager.Instance.AddLogs("【 WorkerMan 】连接成功");
                            // The login request makes a synchronous HTTP call while the receive
                            // lock is held, so further received data waits until it returns.
                            SendLoginRequest();
                        }
                        return;
                    }
                    //收到回复操作--登录
                    if (action.Equals("login"))
                    {
                        if (status.Equals("success"))
                        {
                            SysLogsManager.Instance.AddLogs("【 WorkerMan 】登陆成功");
                        }
                        else
                        {
                            // A rejected login marks the client Stoped, which stops pings and lets
                            // ConnectToWorkMan attempt a new connection.
                            SetAppState(AppState.Stoped);
                            SysLogsManager.Instance.AddLogs("【 WorkerMan 】登陆失败:\r\n" + jStr);
                        }
                        return;
                    }
                    if (action.Equals("error") || status.Equals("error"))
                    {
                        SysLogsManager.Instance.AddLogs("【 WorkerMan 】收到错误消息:" + jStr);
                        return;
                    }
                    break;
                #endregion
                //回执操作--关
                case "relay":
                    //转发中继消息
                    HttpBaseHelper.Instance.WorkerManHttpRequestAsync(_relayManUrl, $"msg={System.Net.WebUtility.UrlEncode(jStr)}",
                        SendMsgToWorkerMan);
                    break;
            }
        }

        private void SendMsgToWorkerMan(string jobjectStr)
        {
            try
            {
                // One HTTP reply may carry several messages joined by the marker; each is parsed
                // and sent separately with the marker re-appended.
                var msgArr = jobjectStr.Split(new[] { SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var msg in msgArr)
                {
                    var json = (JObject)JsonConvert.DeserializeObject(msg.Trim());
                    var action = json["action"].ToString().ToUpper();
                    // A NOSEND action (any case) ends processing of this message and every later
                    // one in the same reply.
                    if (action.Equals("NOSEND")) return;
                    if (ConfigManager.Instance.Config.IsDebugMode)
                    {
                        SysLogsManager.Instance.AddLogs("【 WorkerMan 】发送消息：\r\n" + json + "\r\n \r\n");
                    }
                    // A false result also abandons the remaining messages after logging the
                    // offending one.
                    if (json["result"] != null && (bool)json["result"] == false)
                    {
                        SysLogsManager.Instance.AddLogs("【 WorkerMan 】调用接口出错，在浏览器上测试\r\n" + json);
                        return;
                    }
                    var outMsg = Encoding.UTF8.GetBytes(msg + SEPARATOR); //在末尾加上分隔符后发送
                    _client.Send(outMsg, outMsg.Length);
                }
            }
            catch (Exception ex)
            {
                // A parse failure stops the loop; messages sent before it stay sent.
                SysLogsManager.Instance.AddError($"SendMsgToWorkerMan报错：\r\n{ex.Message}\r\n{jobjectStr}", "[workerMan]");

            }

        }

        public void SentPingCmdToWorkerMan()
        {
            if (appState != AppState.Started) return;
            // Seconds since the Unix epoch in UTC, sent as the timestamp.
            var timeSpan = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // Produces {"action":"pong","value":[],"timestamp":N} followed by the marker.
            var convertPara = $"{{\"action\":\"pong\",\"value\":[],\"timestamp\":{Convert.ToInt64(timeSpan.TotalSeconds)}}}{SEPARATOR}";
            var sendData = Encoding.UTF8.GetBytes(convertPara);
            var result = _client.Send(sendData, sendData.Length);
            if (!result)
            {
                // On failure: one immediate retry, then up to two more with a one-second sleep
                // before each. That makes four attempts in all with two seconds of sleep, all on
                // the caller's thread.
                var index = 1;
                result = _client.Send(sendData, sendData.Length);
                while (!result && index < 3)
                {
                    Thread.Sleep(1000);
                    result = _client.Send(sendData, sendData.Length);
                    index++;
                }
                if (result) return;
                // Only when all four attempts fail is the state reset and a reconnect tried
                // immediately.
                SetAppState(AppState.Stoped);
                SysLogsManager.Instance.AddLogs("【 WXSocketClient 】发送pong消息失败");
                ConnectToWorkMan();
            }
        }
        /// <summary>
        /// 推送微信消息
        /// </summary>
        /// <param name="msg"></param>
        public void SentWeiXinMsgToWorkerMan(string msg)
        {
            // Does nothing unless the state is Started, so messages sent while disconnected are
            // dropped.
            if (appState != AppState.Started) return;
            try
            {
                var timeSpan = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
                // The input's description field is itself a JSON string, so it is parsed a second
                // time and embedded as an object.
                var getdescription = (JObject)JsonConvert.DeserializeObject(msg);
                var description = (JObject)JsonConvert.DeserializeObject(getdescription["description"].ToString());
                // Braces are passed as arguments {4} and {5} so the format string needs no
                // escaping. With token "t", MasterId 7 and timestamp 100 this yields {"token":
                // "t","action": "say","value": {"send": {"type": "group","value":
                // ["merchant_7_client"]},"content": {...}},"timestamp": 100}, then the marker.
                var convertPara = string.Format(@"{4}""token"": ""{0}"",""action"": ""say"",""value"": {4}""send"": {4}""type"": ""group"",""value"": [""merchant_{1}_client""]{5},""content"": {2}{5},""timestamp"": {3}{5}{6}", _token,
                    SystemValue.MasterId, description, Convert.ToInt64(timeSpan.TotalSeconds), "{", "}", SEPARATOR);
                var sendData = Encoding.UTF8.GetBytes(convertPara);
                _client.Send(sendData, sendData.Length);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("SentWeiXinMsgToWorkerMan Exception:" + ex.Message);

            }





        }
        /// <summary>
        /// 发送登录请求
        /// </summary>
        private void SendLoginRequest()
        {
            try
            {
                // The login frame is whatever JSON this endpoint returns, forwarded verbatim with
                // the marker appended.
                var loginUrl = string.Format("{0}worker_man/ReceiveMsg/getLogin", UrlPathInfo.Instance.UrlBasePath);
                var result = HttpBaseHelper.Instance.GetRequestJObjectSync(loginUrl, "", 0);
                var loginPara = result?.ToString();
                var convertPara = loginPara + SEPARATOR;
                var sendData = Encoding.UTF8.GetBytes(convertPara);
                _client.Send(sendData, sendData.Length);
                if (ConfigManager.Instance.Config.IsDebugMode)
                {
                    SysLogsManager.Instance.AddLogs("【 WorkerMan 】发送登录/登出请求\r\n \r\n");
                }
                // The token is read after the frame is sent. If the reply is null, only the marker
                // was sent and the exception from this line is logged.
                _token = result["token"].ToString();

            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("SendLoginRequest Exception" + ex.Message);
            }

        }

        /// <summary>
        /// 设置应用启动状态
        /// </summary>
        /// <param name="state"></param>
        private void SetAppState(AppState state)
        {
            appState = state;
        }
        private HandleResult OnPrepareConnect(ClientBase sender, uint socket)
        {
            return HandleResult.Ok;
        }

        private HandleResult OnConnect(ClientBase sender)
        {
            // Marks the client Started, which enables pings and "say" messages.
            SetAppState(AppState.Started);
            return HandleResult.Ok;
        }

        private HandleResult OnSend(ClientBase sender, IntPtr pData, int length)
        {
            return HandleResult.Ok;
        }


        private HandleResult OnClose(ClientBase sender)
        {
            SetAppState(AppState.Stoped);
            return HandleResult.Ok;
        }

        private HandleResult OnError(ClientBase sender, SocketOperation enOperation, int errorCode)
        {
            var errorMessage = _client.ErrorMessage;
            // Logs the error code and client message before marking the connection Stoped.
            SysLogsManager.Instance.AddLogs($"【 workerMan 】 发生错误：{errorCode} {errorMessage}");
            SetAppState(AppState.Stoped);
            return HandleResult.Ok;
        }
        #endregion
    }
}
