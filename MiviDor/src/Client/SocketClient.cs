/*
 * Keeps one process-wide connection to a push server and turns its byte stream into text messages.
 * Connect opens the link through a ClientBase with keep-alive on. OnReceive decodes each chunk,
 * buffers text until a chunk ends with SEPARATOR, then dispatches every complete message. OnClose
 * and OnError reset appState so the next Connect dials again.
 */
using System;
using System.Text;
using LorveZo.Tool.TraceManager;

namespace MiviDor.Client
{
    /// <summary>
    /// 推送消息的Socket客户端：与XMPP并行的推送通道，收到的每条消息交给 PushMsgHandler 按 "Socket" 来源处理
    /// (处理结果经 UrlPathInfo.SocketUrl 回报)。推送服务器的地址由 IP、Port 设置；未设置时不连接。
    /// </summary>
    public class SocketClient
    {
        private const string SEPARATOR = "<separator>";
        private static readonly object obj_Root = new object();
        /// <summary>
        /// Created lazily with double-checked locking on obj_Root, so all callers share one
        /// ClientBase, one decoder and one message buffer.
        /// </summary>
        private static SocketClient instance;
        private readonly ClientBase _client;
        private readonly StringBuilder _msgBuffer = new StringBuilder();
        /// <summary>
        /// This decoder keeps state: it holds an incomplete multi-byte UTF-8 sequence at the end of
        /// one chunk and completes it with the next, so characters split across reads decode whole.
        /// </summary>
        private readonly Decoder _utf8Decoder = Encoding.UTF8.GetDecoder();
        private AppState appState = AppState.Stoped;

        private SocketClient()
        {
            _client = new ClientBase
            {
                KeepAliveTime = 5000,
                KeepAliveInterval = 1000
            };
            _client.OnReceive += OnReceive;
            _client.OnClose += OnClose;
            _client.OnError += OnError;
        }

        public static SocketClient Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (obj_Root)
                    {
                        if (instance == null)
                        {
                            instance = new SocketClient();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// 推送服务器地址
        /// </summary>
        public string IP { get; set; }

        /// <summary>
        /// 推送服务器端口
        /// </summary>
        public ushort Port { get; set; }

        /// <summary>
        /// 连接推送服务器，已连接时直接返回
        /// </summary>
        public bool Connect()
        {
            // Only Started short-circuits; Lost and Stoped both lead to a fresh attempt. A missing
            // IP or a zero Port returns false without trying or logging.
            if (appState == AppState.Started) return true;
            if (string.IsNullOrEmpty(IP) || Port == 0) return false;
            try
            {
                var res = _client.Connetion(IP, Port, false);
                appState = res ? AppState.Started : AppState.Lost;
                if (!res)
                {
                    SysLogsManager.Instance.AddLogs("【 SocketClient 】连接失败");
                }
                return res;
            }
            catch (System.Net.Sockets.SocketException e)
            {
                appState = AppState.Stoped;
                SysLogsManager.Instance.AddLogs("【 SocketClient 】连接失败" + e.Message);
                return false;
            }
        }

        private HandleResult OnReceive(ClientBase sender, IntPtr pData, int length)
        {
            try
            {
                var buffer = new byte[length];
                // The pointer is valid only during this callback, so the bytes are copied out
                // first.
                System.Runtime.InteropServices.Marshal.Copy(pData, buffer, 0, length);
                var chars = new char[_utf8Decoder.GetCharCount(buffer, 0, length)];
                _utf8Decoder.GetChars(buffer, 0, length, chars, 0);
                var str = new string(chars);
                // 一条消息以 SEPARATOR 结尾，不完整的部分先缓存
                _msgBuffer.Append(str);
                // Example: chunks "A<separator>B" then "<separator>". The first is only buffered;
                // the second completes "A<separator>B<separator>", which splits into "A" and "B".
                // RemoveEmptyEntries drops the empty piece after the final separator.
                if (!str.EndsWith(SEPARATOR)) return HandleResult.Ok;
                var messages = _msgBuffer.ToString().Split(new[] { SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
                _msgBuffer.Clear();
                foreach (var msg in messages)
                {
                    PushMsgHandler.Instance.HandlePushMsg(null, msg.Trim(), "Socket");
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one thrown by a push handler, discards the whole buffer,
                // so partial text already received is lost.
                _msgBuffer.Clear();
                SysLogsManager.Instance.AddLogs("【 SocketClient 】收消息异常:" + ex.Message);
            }
            return HandleResult.Ok;
        }

        private HandleResult OnClose(ClientBase sender)
        {
            appState = AppState.Stoped;
            return HandleResult.Ok;
        }

        private HandleResult OnError(ClientBase sender, SocketOperation enOperation, int errorCode)
        {
            SysLogsManager.Instance.AddLogs(string.Format("【 SocketClient 】发生错误：{0} {1}", errorCode, _client.ErrorMessage));
            // Marking the client stopped lets the next Connect reconnect; a receive failure is
            // followed by OnClose as well.
            appState = AppState.Stoped;
            return HandleResult.Ok;
        }
    }
}
