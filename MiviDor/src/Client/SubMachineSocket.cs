/*
 * Keeps one TCP client connection from this machine to the server at the configured address. The
 * connection is created on first access to Instance, and the constructor also tries to connect at
 * once. Incoming bytes are decoded as UTF-8 and routed in one of three ways. Short
 * acknowledgements are ignored, a few keywords become Prism events, and anything else is forwarded
 * to an HTTP endpoint whose JSON reply drives speech, printing and seat refresh. Outgoing messages
 * are built by BuildSendJson and go out over the same client. _appState is set by Connect and by
 * the connect, close and error callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json.Linq;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;
using MiviDor.Speech;
using MiviDor.XMPP;

namespace MiviDor.Client
{
    public class SubMachineSocket
    {
        #region filed and properties
        /// <summary>
        /// Read once from config in the constructor; paired with the fixed port below for every
        /// Connect call.
        /// </summary>
        private readonly string strIp;
        private readonly ushort intPort = 6501;

        private ClientBase client;
        private static object obj_Root = new object();
        /// <summary>
        /// Static but assigned from the config GUID in the constructor; every outgoing message
        /// carries it as device_sid.
        /// </summary>
        private static string _deviceSid;
        private readonly IEventAggregator eventAggregator;
        private static SubMachineSocket instance;

        /// <summary>
        /// Starts as Stoped; Connect reads it to decide whether a new connection attempt is needed.
        /// </summary>
        private AppState _appState = AppState.Stoped;

        private SubMachineSocket()
        {
            strIp = ConfigManager.Instance.Config.Server.Address;
            client = new ClientBase
            {
                KeepAliveTime = 5000,
                KeepAliveInterval = 1000
            };

            client.OnPrepareConnect += OnPrepareConnect;
            client.OnConnect += OnConnect;
            client.OnSend += OnSend;
            client.OnReceive += OnReceive;
            client.OnClose += OnClose;
            client.OnError += OnError;

            _deviceSid = ConfigManager.Instance.Config.GUID;
            eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // Connecting inside the constructor means the first Instance access blocks for the
            // whole attempt, including the one-second wait in Connect. A failed attempt still
            // produces an instance with state Stoped.
            Connect();
        }
        public static SubMachineSocket Instance
        {
            get
            {
                // Double-checked locking: the unlocked test skips the lock once the instance
                // exists, and the second test stops two racing threads from both constructing.
                if (instance == null)
                {
                    lock (obj_Root)
                    {
                        if (instance == null)
                        {
                            instance = new SubMachineSocket();
                        }
                    }
                }
                return instance;
            }
        }
        #endregion
        /// <summary>
        /// 获取应用状态，防止应用启动多次
        /// </summary>
        /// <returns></returns>
        public bool GetAppState()
        {
            // True means the state is Stoped, so a start or connect may proceed; false means the
            // connection is marked Started.
            if (_appState == AppState.Stoped) { return true; }
            return false;
        }

        /// <summary>
        /// 设置应用启动状态
        /// </summary>
        /// <param name="state"></param>
        private void SetAppState(AppState state)
        {
            _appState = state;
        }
        #region 事件处理
        private HandleResult OnPrepareConnect(ClientBase sender, uint socket)
        {
            return HandleResult.Ok;
        }

        private HandleResult OnConnect(ClientBase sender)
        {
            SetAppState(AppState.Started);
            return HandleResult.Ok;
        }

        private HandleResult OnSend(ClientBase sender, IntPtr pData, int length)
        {
            return HandleResult.Ok;
        }

        private HandleResult OnReceive(ClientBase sender, IntPtr pData, int length)
        {
            var buffer = new byte[length];
            // Copies the native receive buffer into managed memory before decoding; the pointer is
            // only used inside this callback.
            System.Runtime.InteropServices.Marshal.Copy(pData, buffer, 0, length);
            var str = System.Text.Encoding.UTF8.GetString(buffer);

            if (ConfigManager.Instance.Config.IsDebugMode)
            {
                SysLogsManager.Instance.AddLogs("【SubSocket】收到消息:\r\n" + str);
            }
            // Acknowledgement filter: any message shorter than 14 characters that contains "ok" in
            // any case is dropped, for example "OK\0" (3 characters). Longer text containing "ok"
            // falls through to the keyword checks.
            if (str.ToLower().Contains("ok") && str.Length < 14)
            {
                return HandleResult.Ok;
            }
            var cmd = str.ToLower();
            // Keywords are matched as substrings of the lowercased text and tested in this order,
            // so the first match wins and the rest are skipped.
            if (cmd.Contains("notice_status:"))
            {
                // Publishes the original-case text between the first and second colon with NUL
                // padding removed, e.g. "notice_status:busy\0\0" publishes "busy".
                eventAggregator.GetEvent<PrinterStatusEvent>().Publish(str.Split(':')[1].Replace("\0", ""));
                return HandleResult.Ok;
            }
            if (cmd.Contains("sub_notice_print"))
            {
                eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                return HandleResult.Ok;
            }
            if (cmd.Contains("refresh_sub_seat"))
            {
                eventAggregator.GetEvent<SocketRefreshSeatEvent>().Publish(true);
                return HandleResult.Ok;
            }
            if (cmd.Contains("refresh_sub_goods"))
            {
                eventAggregator.GetEvent<SocketRefreshGoodsEvent>().Publish(true);
                // Besides the refresh event, reports a sync message naming this machine's GUID
                // through CheckoutRemoteService.
                CheckoutRemoteService.ReportDingding($"沽清同步测试：从机{ConfigManager.Instance.Config.GUID}收到通知执行更新");
                return HandleResult.Ok;
            }
            // Unrecognised messages are passed raw as the json parameter. The reply is handled
            // later by MessageCallback, so this callback returns Ok at once.
            var paraJson = $"json={str}";
            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.SocketUrl, paraJson,
                MessageCallback);
            return HandleResult.Ok;
        }

        private HandleResult OnClose(ClientBase sender)
        {
            SetAppState(AppState.Stoped);
            return HandleResult.Ok;
        }

        private HandleResult OnError(ClientBase sender, SocketOperation enOperation, int errorCode)
        {
            var errorMessage = client.ErrorMessage;
            // Any socket error marks the connection Stoped, so the next Connect call makes a fresh
            // attempt.
            SetAppState(AppState.Stoped);
            return HandleResult.Ok;
        }
        #endregion

        #region
        /// <summary>
        /// 连接服务器
        /// </summary>
        /// <returns></returns>
        public bool Connect()
        {
            try
            {
                // Already Started returns true without touching the socket; only after OnClose or
                // OnError reset the state does this reconnect.
                if (_appState == AppState.Started) return true;
                if (client.Connetion(strIp, intPort, false))
                {
                    SetAppState(AppState.Started);
                    // Blocks the calling thread for one second, then registers this device with a
                    // "reg" message whose value is empty.
                    System.Threading.Thread.Sleep(1000);
                    var msg = BuildSendJson("reg", "");
                    client.Send(msg, msg.Length);
                }
                else
                {
                    SetAppState(AppState.Stoped);
                    return false;
                }
            }
            catch (System.Net.Sockets.SocketException e)
            {
                // Only SocketException is caught here; it is logged and reported as false.
                SetAppState(AppState.Stoped);
                SysLogsManager.Instance.AddLogs("【SubSocket】连接主机失败" + e.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Socket异步回调
        /// </summary>
        /// <param name="result"></param>
        private void MessageCallback(JObject result)
        {
            try
            {
                List<VoiceData> voiceCache;
                // Stops when the helper reports failure or yields no list, so nothing below runs
                // for an unsuccessful reply.
                if (!SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(result, out voiceCache)) return;
                if (voiceCache == null) return;
                //1、语音播报
                foreach (var item in voiceCache.Where(item => item.Action.ToLower().Equals("voice")))
                {
                    // Each item whose Action is "voice" in any case is spoken in list order; an
                    // exception from any item is logged by the catch below.
                    SpeechHandle.Speek(item.Value.Description);
                }
                //2、打印
                if (voiceCache.Exists(s => s.Action.ToLower().Equals("print")))
                {
                    // Published at most once however many print items the reply holds.
                    eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                }
                //3、刷新座位
                if (voiceCache.Exists(s => s.Action.ToLower().Equals("refresh_seat")))
                {
                    eventAggregator.GetEvent<RefreshSeatEvent>().Publish(true);
                }
            }
            catch (Exception ex)
            {
                // Logs the raw reply together with the exception message.
                SysLogsManager.Instance.AddError("【SubMachineSocket】处理消息失败" + result + ex.Message, "");
            }
        }
        /// <summary>
        /// 构建发送的Json串
        /// </summary>
        /// <param name="strAction">Json中的Action串</param>
        /// <param name="strValue">Json中的Value串</param>
        /// <returns></returns>
        public byte[] BuildSendJson(string strAction, string strValue)
        {
            // Built by concatenation, with each string escaped as a JSON string literal.
            string jsonstr = "{\"action\":" + Newtonsoft.Json.JsonConvert.ToString(strAction ?? "") + ",\"value\":" + Newtonsoft.Json.JsonConvert.ToString(strValue ?? "") + ",\"device_sid\":" + Newtonsoft.Json.JsonConvert.ToString(_deviceSid ?? "") + "}";
            // For BuildSendJson("reg", "") with GUID "abc" this yields
            // {"action":"reg","value":"","device_sid":"abc"}; null arguments become empty strings.
            return System.Text.Encoding.UTF8.GetBytes(jsonstr);
        }

        /// <summary>
        /// 发送通知服务端
        /// </summary>
        /// <param name="type">类型</param>
        public void NoticeServe(string type)
        {
            // The notification type becomes the action and the value is empty.
            var msg = BuildSendJson(type, "");
            client.Send(msg, msg.Length);
        }
        /// <summary>
        /// 发送打印消息到服务端
        /// </summary>
        /// <param name="value"></param>
        public void SendPrintTaskToServer(string value)
        {
            // The print task text travels as the value under a fixed action name.
            var msg = BuildSendJson("sub_machine_print_kitchen", value);
            client.Send(msg, msg.Length);
        }
        #endregion
    }
}
