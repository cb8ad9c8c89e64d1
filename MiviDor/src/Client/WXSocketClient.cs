/*
 * Keeps one long-lived TCP connection to a relay server that exchanges newline-delimited JSON
 * messages for mini-program seat service, ordering and checkout. The ClientBase callbacks drive
 * the state: OnConnect sets _appState to Started, and OnClose and OnError move it to Stoped.
 * OnReceive collects chunks until one ends in a newline, then splits the text into lines and hands
 * each line to DealWXMsg on a background scheduler. A successful "connect" receipt triggers
 * LoginServer, which fetches a token over HTTP and sends a login that joins the configured groups.
 * A successful "login" receipt starts a 30-second pong loop. Relay actions go to the
 * IMiniProgramCommand passed to Connect, and its reply JSON returns through Send; a failed token
 * fetch, a failed login or a failed pong send leads to Stop followed by a reconnect.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.InteropServices;
using System.Text;
using LorveZo.DataTransportObject.WXSocketModel;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;
using MiviDor.MiniProgram;
using MiviDor.Speech;

namespace MiviDor.Client
{
    using System.Threading;

    /// <summary>
    /// 与服务器保持长连接
    /// </summary>
    public class WXSocketClient
    {
        /// <summary>
        /// 总服务器分配给设备的唯一识别码
        /// </summary>
        private static string _deviceSid;

        /// <summary>
        /// Client id taken from the last successful connect receipt. A receipt carrying the same id
        /// returns early, so the login runs once per new id. The field is static, so it survives
        /// Stop and reconnect.
        /// </summary>
        private static string _clientId;

        /// <summary>
        /// 与服务器保持连接的唯一实例
        /// </summary>
        private readonly ClientBase _client;

        /// <summary>
        /// Resolved once in the constructor. While it is null, DealWXMsg skips every message. It is
        /// also used to publish the auto-checkout event for earnest payments.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// 分组根路径
        /// </summary>
        private string groupRoot = "www-root"; // 默认线上 ,test-root 为测试
        /// <summary>
        /// Host and token endpoint start with these defaults. The constructor replaces both, and
        /// groupRoot, with the test values when SystemValue.IsTestEnvironment is true.
        /// </summary>
        private string ServerIP = "workerman.server.example";// 默认线上 test-workerman.server.example 测试 
        private string TokenApi = "https://api.server.example/Gateway/api";// 默认线上 https://test-api.server.example/Gateway/api 测试

        /// <summary>
        /// 端口
        /// </summary>
        private readonly ushort intPort = 8280;

        /// <summary>
        /// Created lazily by Instance; the private constructor makes that the only way to get an
        /// instance.
        /// </summary>
        private static WXSocketClient instance;

        private IMiniProgramCommand command;

        /// <summary>
        /// Double-checked creation: the outer null test skips the lock after the first call, and
        /// the inner test stops two threads that both saw null from each building a client.
        /// obj_Root is the same lock OnReceive holds, so a first access can wait behind a receive
        /// in progress.
        /// </summary>
        public static WXSocketClient Instance
        {
            get
            {
                // 双重 lock 提供线程安全 
                if (instance == null)
                {
                    lock (obj_Root)
                    {
                        if (instance == null)
                        {
                            instance = new WXSocketClient();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Builds the connection object and wires all six callbacks before any Connect call can use
        /// it. The keep-alive values 5000 and 1000 are passed to ClientBase unchanged.
        /// </summary>
        private WXSocketClient()
        {
            _client = new ClientBase()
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

            _deviceSid = ConfigManager.Instance.Config.GUID;
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            // The test override must run before groupList is built, because every group path
            // starts with groupRoot.
            if (SystemValue.IsTestEnvironment)
            {
                groupRoot = "test-root";
                ServerIP = "test-workerman.server.example";
                TokenApi = "https://test-api.server.example/Gateway/api";
            }
            // Groups sent as Join at login. The first six entries each extend the previous one by
            // one segment, from the root down to csharp/master/{EngineId}/{MainUserId}/{MasterId}.
            // The seventh has a separate layout ending in /master. For example, with root
            // www-root, EngineId 5, MainUserId 7 and MasterId 9, entry four is
            // www-root/csharp/master/5 and entry seven is www-root/5/7/9/master. The SystemValue
            // fields are read only here, so later changes to them do not reach the login.
            groupList = new List<string>
            {
                groupRoot,
                string.Format("{0}/csharp", groupRoot),
                string.Format("{0}/csharp/master", groupRoot),
                string.Format("{0}/csharp/master/{1}", groupRoot, SystemValue.EngineId),
                string.Format("{0}/csharp/master/{1}/{2}", groupRoot, SystemValue.EngineId,SystemValue.MainUserId),
                string.Format("{0}/csharp/master/{1}/{2}/{3}", groupRoot, SystemValue.EngineId,SystemValue.MainUserId, SystemValue.MasterId),
                string.Format("{0}/{1}/{2}/{3}/master", groupRoot, SystemValue.EngineId,SystemValue.MainUserId,SystemValue.MasterId),
            };
        }

        /// <summary>
        /// 设置状态
        /// </summary>
        private void SetAppState(AppState state)
        {
            // _appState controls two things: Connect returns early when it is Started, and the
            // pong action sends nothing unless it is Started.
            _appState = state;
        }

        /// <summary>
        /// 准备连接到服务器 
        /// </summary>
        private HandleResult OnPrepareConnect(ClientBase sender, uint socket)
        {
            // Accepts every connection attempt without any checks.
            return HandleResult.Ok;
        }

        /// <summary>
        /// 已经与服务器建立连接
        /// </summary>
        private HandleResult OnConnect(ClientBase sender)
        {
            // Sets state to Started from the callback as well; Connect also sets it when its own
            // call succeeds.
            SetAppState(AppState.Started);
            return HandleResult.Ok;
        }

        /// <summary>
        /// 设备向服务器发送数据，该消息事件已经完成了向服务器传送数据的操作。
        /// </summary>
        /// <param name="pData">发送缓冲区的信息</param>
        /// <param name="length">发送缓冲区的长度</param>
        private HandleResult OnSend(ClientBase sender, IntPtr pData, int length)
        {
            // Completed sends need no follow-up, so this only returns Ok.
            return HandleResult.Ok;
        }

        /// <summary>
        /// 设备收到服务器传来的数据的事件
        /// </summary>
        /// <param name="pData">数据的首地址</param>
        /// <param name="length">数据长度</param>
        private HandleResult OnReceive(ClientBase sender, IntPtr pData, int length)
        {
            // obj_Root serialises receive callbacks. This keeps chunks appended to msgBuffer, and
            // fed to the stateful decoder, in arrival order.
            lock (obj_Root)
            {
                // 创建接收数据的数组
                byte[] byteArray = new byte[length];
                // 将指针pData,进行赋值
                Marshal.Copy(pData, byteArray, 0, length);
                // 将字节码转换为字符串
                var chars = new char[utf8Decoder.GetCharCount(byteArray, 0, length)];
                // A Decoder is used rather than a one-shot Encoding call because it keeps an
                // incomplete multi-byte sequence at the end of one chunk and finishes it with the
                // bytes of the next call.
                utf8Decoder.GetChars(byteArray, 0, length, chars, 0);
                var strText = new string(chars);
                // A chunk that does not end in a newline is treated as incomplete. The whole chunk
                // is buffered and Ignore is returned without parsing. For example, receiving
                // {"a":1 and then }\n buffers the first part, and the second call yields the full
                // line.
                if (!strText.EndsWith("\n"))
                {
                    msgBuffer.Append(strText);
                    return HandleResult.Ignore;
                }
                // If earlier partial chunks are waiting, the current chunk completes them. The
                // buffer is then cleared so the next message starts empty.
                if (msgBuffer != null && msgBuffer.Length > 0)
                {
                    msgBuffer.Append(strText);
                    strText = msgBuffer.ToString();
                    msgBuffer.Clear();
                }
                //在调式模式下，记录接到到的消息
                if (ConfigManager.Instance.Config.IsDebugMode) SysLogsManager.Instance.AddLogs("【 WXSocketClient 】收到的消息：\r\n" + strText);

                if (!string.IsNullOrEmpty(strText))
                {
                    // Parsing runs through Observable.Start on a background scheduler, so this
                    // callback releases the lock and returns Ok before the messages are handled.
                    // Lines from one chunk are handled in order, but work for different chunks may
                    // overlap.
                    Observable.Start(() =>
                    {
                        // One chunk can hold several newline-terminated messages. The empty
                        // element after the last newline is skipped, and so are blank lines.
                        var msgArr = strText.Split('\n');
                        foreach (var msgItem in msgArr)
                        {
                            if (!string.IsNullOrEmpty(msgItem))
                            {
                                int msgType;
                                DealWXMsg(msgItem, out msgType);
                            }
                        }
                    });
                }

                return HandleResult.Ok;
            }
        }

        /// <summary>
        /// 处理消息
        /// </summary>
        /// <param name="msg">消息内容</param>
        /// <param name="msgType">消息类型</param>
        private void DealWXMsg(string msg, out int msgType)
        {
            msgType = -1;
            // Any exception is caught and logged together with the raw line, so one bad line does
            // not stop the rest of its chunk. This covers malformed JSON, a null Action or Result
            // reaching ToLower or ToUpper, and a failed int.Parse.
            try
            {
                //到消息对象
                WXMsgModel data = JsonConvert.DeserializeObject<WXMsgModel>(msg);
                // Lines without Data.Body are dropped silently. Three message types are
                // recognised: notice does nothing, and receipt and relay dispatch on Body.Action
                // compared in lower case.
                if (data != null && data.Data != null && data.Data.Body != null && _eventAggregator != null)
                {
                    switch (data.MessageType)
                    {
                        case "notice":
                            {
                                break;
                            }
                        case "receipt":
                            {
                                switch (data.Data.Body.Action.ToLower())
                                {
                                    case "connect":
                                        #region connect
                                        // Result is compared through ToUpper, so the check ignores
                                        // case. Only a success carrying a client id different from
                                        // the stored one leads to a login.
                                        if (data.Data.Result.ToUpper() == "SUCCESS")
                                        {
                                            if (_clientId == data.Data.Body.ClientId) return;
                                            _clientId = data.Data.Body.ClientId;
                                            // LoginServer makes a blocking HTTP call on this
                                            // background thread before the login is sent.
                                            LoginServer();
                                        }
                                        #endregion 处理连接成功消息
                                        break;
                                    case "login":
                                        #region login
                                        SysLogsManager.Instance.AddLogs(string.Format("【 WXSocketClient 】登录 msg:{0}", msg));
                                        if (data.Data.Result.ToUpper() == "SUCCESS")
                                        {
                                            // The action checks _appState on every tick, so it
                                            // stays silent after a disconnect until the state is
                                            // Started again. Below, Defer runs the action afresh
                                            // on each subscription, DelaySubscription waits 30
                                            // seconds first, and Repeat resubscribes when it
                                            // completes. The result is one pong about every 30
                                            // seconds plus the send time, until pongTimer is
                                            // disposed.
                                            pongAction = delegate
                                            {
                                                if (_appState != AppState.Started)
                                                    return;

                                                // The doubled braces produce literal braces, giving
                                                // {"action":"pong","data":{},"timestamp":...} with
                                                // the current timestamp.
                                                var objData = string.Format("{{\"action\":\"pong\",\"data\":{{}},\"timestamp\":{0}}}", DatetimeHelper.GetTimeStamp(DateTime.Now));
                                                Send(objData);
                                            };
                                            //每30秒通知服务器是在线的
                                            pongTimer = Observable.Repeat(Observable.Defer(pongAction.ToAsync()).DelaySubscription(TimeSpan.FromSeconds(30))).Subscribe();
                                        }
                                        else
                                        {
                                            //关闭每30秒连接
                                            if (pongTimer != null)
                                                pongTimer.Dispose();
                                            // A failed login stops the pong loop, drops the
                                            // connection and reconnects with the same command. The
                                            // next connect receipt logs in again only if its
                                            // client id differs from the stored one.
                                            SysLogsManager.Instance.AddLogs(string.Format("WX Login msg:{0}", msg));
                                            Stop();
                                            // 重连
                                            Connect(command);
                                        }
                                        #endregion
                                        break;
                                    // These receipt actions need no handling and fall through to
                                    // break.
                                    case "say":
                                        break;
                                    case "pong":
                                        break;
                                    case "join_group":
                                        break;
                                    case "leave_group":
                                        break;
                                    case "client_is_online":
                                        break;
                                    case "group_is_online":
                                        break;
                                    default:
                                        break;
                                }
                            }
                            break;
                        case "relay":
                            {
                                switch (data.Data.Body.Action.ToLower())
                                {
                                    // First sends the original sender, addressed by From.ClientId,
                                    // a "say" message that echoes the same name and type. Every
                                    // inserted value goes through EscapeJson, so quotes or
                                    // backslashes inside it come out as JSON escapes and do not
                                    // end the hand-built string.
                                    case "seat_service":
                                        {
                                            #region wx_ 服务

                                            var strData = string.Format("{{\"action\":\"say\",\"data\":{{\"body\":{{\"action\":\"client_service\",\"name\":\"{0}\",\"type\":\"{1}\"}},\"object\":{{\"type\":\"client\",\"value\":\"{2}\"}}}},\"timestamp\":{3}}}", EscapeJson(data.Data.Body.Name), EscapeJson(data.Data.Body.Type), EscapeJson(data.Data.From.ClientId), DatetimeHelper.GetTimeStamp(DateTime.Now));
                                            Send(strData);

                                            // Only messages that carry content create a call
                                            // record. The seat lookup gives the order id as Item1,
                                            // and Item2, which is sent as seat_no.
                                            if (!string.IsNullOrEmpty(data.Data.Body.Content))
                                            {
                                                var seatId = data.Data.Body.SeatId;
                                                var orderInfoTuple = DataServiceHelper.GetOrderInfoBySeatId(seatId);
                                                var callMsgId = DataServiceHelper.AddCallMsg(new CallRecords
                                                {
                                                    SeatId = data.Data.Body.SeatId,
                                                    Content = data.Data.Body.Content,
                                                    Action = "seat_alert",
                                                    Type = data.Data.Body.Type,
                                                    OrderId = orderInfoTuple.Item1
                                                });
                                                // Only a positive record id leads to speaking the
                                                // content and forwarding an alert through
                                                // WorkerManClient.
                                                if (callMsgId > 0)
                                                {
                                                    //如果设备有音响的话，则提示
                                                    SpeechHandle.Speek(data.Data.Body.Content);

                                                    //连接工人机
                                                    var workData = @"{0}""title"": ""hxe"",""description"": {0}""action"": ""customer.alert"",""data"": {0}""title"": ""呼叫"",""id"": ""{2}"",""description"": ""{3}"",""seat_id"": ""{4}"",""from"": ""small_program"",""alert_data"": {0}""seat_no"": ""{5}"",""c_seat_id"": ""{6}"",""type"": ""{7}"",""order_id"": ""{8}""{1}{1},""task_id"": ""0"",""created"": {9}{1}{1}";
                                                    // In the template, {0} and {1} stand for literal
                                                    // braces, because any brace in a format string would
                                                    // otherwise be read as a placeholder. {2} is the
                                                    // record id, {4} and {6} both take seatId, {5} is
                                                    // Item2, {8} is the order id and {9} is the current
                                                    // timestamp.
                                                    workData = string.Format(workData, "{", "}", callMsgId, EscapeJson(data.Data.Body.Content), EscapeJson(seatId), EscapeJson(orderInfoTuple.Item2), EscapeJson(seatId), EscapeJson(data.Data.Body.Type), EscapeJson(orderInfoTuple.Item1), DatetimeHelper.GetTimeStamp(DateTime.Now));
                                                    WorkerManClient.Instance.SentWeiXinMsgToWorkerMan(workData);
                                                }
                                            }
                                            #endregion wx_桌位服务消息处理
                                        }
                                        break;
                                    // Each relay handler below first calls Init on the shared
                                    // command when one is set, choosing Hall for seat actions and
                                    // Snack for snack actions, and only then delegates.
                                    case "seat_to_client_order":
                                        //座位点菜
                                        #region
                                        if (command != null)
                                            command.Init(IndustryType.Hall);
                                        SeatOrder(data);
                                        #endregion
                                        break;
                                    case "seat_to_client_get_order":
                                        //获取消费记录
                                        #region
                                        if (command != null)
                                            command.Init(IndustryType.Hall);
                                        GetOrderGoods(data);
                                        #endregion
                                        break;
                                    case "seat_to_client_checkout":
                                        //座位消费
                                        #region
                                        if (command != null)
                                            command.Init(IndustryType.Hall);
                                        OrderCheckout(data);
                                        #endregion
                                        break;
                                    case "snack_to_client_to_order":
                                        //产品(业务)点菜
                                        #region
                                        if (command != null)
                                            command.Init(IndustryType.Snack);
                                        AddSnackOrder(data);
                                        #endregion
                                        break;
                                    // Snack checkout uses the same OrderCheckout as seat checkout;
                                    // only the Init mode differs.
                                    case "snack_to_client_checkout":
                                        //产品(业务)消费
                                        #region
                                        if (command != null)
                                            command.Init(IndustryType.Snack);
                                        OrderCheckout(data);
                                        #endregion
                                        break;
                                    case "seat_to_client_check":
                                        {
                                            #region 余额锁定消费
                                            if (command != null)
                                                command.Init(IndustryType.Hall);
                                            SeatOrderCheck(data);
                                            #endregion
                                        }
                                        break;
                                    // When auto clean desk is on, a wx_order_no that maps to an
                                    // order already checked out counts as a repeat: it is logged
                                    // and dropped. IsAutoCleanDesk is nullable, so .Value throws
                                    // when it is unset, and that exception is caught and logged
                                    // below.
                                    case "seat_to_client_earnest":
                                      {
                                            if (ConfigManager.Instance.Config.IsAutoCleanDesk.Value)
                                            {
                                                var preOrderId = PayRecordsService.GetOrderIdByVcode(data.Data.Body.wx_order_no);
                                                if (!string.IsNullOrEmpty(preOrderId) && OrderService.IsCOrderCheckedOut(int.Parse(preOrderId)))
                                                {
                                                    SysLogsManager.Instance.AddLogs("有重入vcode: " + data.Data.Body.wx_order_no);
                                                    return;
                                                }
                                            }

                                            if (command != null)
                                                command.Init(IndustryType.Hall);
                                            // The earnest reply is sent before any auto-checkout
                                            // step runs.
                                            SeatOrderWithEarnest(data);

                                            if (ConfigManager.Instance.Config.IsAutoCleanDesk.Value)
                                            {
                                                // With a member id, a seat_to_client_checkout relay
                                                // is built by hand and fed back into DealWXMsg. This
                                                // reuses the normal checkout path with pay_type card
                                                // and amount 0, and errors in that nested call are
                                                // caught by its own try. Without a member id, the
                                                // seat, the looked-up order id and the earnest
                                                // amount are published through ScanAutoCheckoutEvent
                                                // instead.
                                                if (data.Data.Body.member_id != null)
                                                {
                                                    string pay_type = "card";
                                                    string member_id = data.Data.Body.member_id;
                                                    string message = "{\"message_type\":\"relay\",\"data\":{\"from\":{\"client_id\":\"c0a8000509ca00517940\",\"user_info\":{\"nick_name\":\"Guest\",\"avatar_url\":\"https:\\/\\/avatar.example\\/132\"},\"group\":{\"position\":\"www-root\\/wechat\\/app\\/1\\/514393\\/2628733\\/seat\\/3635934\"}},\"body\":{\"action\":\"seat_to_client_checkout\",\"seat_id\":\"";
                                                    message += EscapeJson(data.Data.Body.SeatId);
                                                    message += "\",\"member_id\":\"";
                                                    message += EscapeJson(member_id);
                                                    message += "\",\"voucher_sn\":\"\",\"pay_type\":\"";
                                                    message += pay_type;
                                                    message += "\",\"wx_order_no\":\"\",\"amount\":0}},\"timestamp\":";
                                                    message += DatetimeHelper.GetTimeStamp(DateTime.Now).ToString() + "}";
                                                    int type;
                                                    DealWXMsg(message, out type);
                                                }
                                                else
                                                {
                                                    var preOrderId = PayRecordsService.GetOrderIdByVcode(data.Data.Body.wx_order_no);
                                                    _eventAggregator.GetEvent<ScanAutoCheckoutEvent>().Publish(new Tuple<string, string, string>(data.Data.Body.SeatId, preOrderId, data.Data.Body.Earnest));
                                                }
                                            }                                          
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // msgType stays -1 on this path, as it does on every other path.
                SysLogsManager.Instance.AddLogs("【 WXSocketClient 】DealWXMsg Error：\r\n" + ex.Message + msg);
            }
        }

        /// <summary>
        /// 与服务器的已经断开
        /// </summary>
        private HandleResult OnClose(ClientBase sender)
        {
            //断开连接就不去通知服务器是在线了
            if (pongTimer != null)
                pongTimer.Dispose();
            // Disposing the pong subscription stops further ticks. Stoped lets the next Connect
            // call open a new connection instead of returning early.
            SetAppState(AppState.Stoped);
            return HandleResult.Ok;
        }

        /// <summary>
        /// 出现错误
        /// </summary>
        /// <param name="sender">SERVER 对象</param>
        /// <param name="enOperation">发生错误的 Socket 操作</param>
        /// <param name="errorCode">错误代码</param>
        private HandleResult OnError(ClientBase sender, SocketOperation enOperation, int errorCode)
        {
            // Logs the code with the client's error text and stops the connection. No reconnect is
            // started from here.
            var error = _client.ErrorMessage;
            SysLogsManager.Instance.AddLogs(string.Format("【 WXSocketClient 】ERROR: {0},{1}", errorCode, error));
            Stop();
            return HandleResult.Ok;
        }

        /// <summary>
        /// 开启小程序通讯服务
        /// </summary>
        /// <param name="command">小程序的命令</param>
        /// <returns>是否连接成功</returns>
        public bool Connect(IMiniProgramCommand command)
        {
            try
            {
                // When already Started this returns true at once and keeps the previously stored
                // command.
                if (_client != null && _appState == AppState.Started) return true;
                this.command = command;
                // Only SocketException is caught. Other exceptions from ClientBase reach the
                // caller.
                var result = _client.Connetion(ServerIP, intPort);
                if (result)
                {
                    SysLogsManager.Instance.AddLogs(string.Format("【 WXSocketClient 】连接外网成功 ConnectionId:{0}", _client.ConnectionId));
                    SetAppState(AppState.Started);
                }
                else
                {
                    SysLogsManager.Instance.AddLogs("【 WXSocketClient 】连接外网失败");
                    SetAppState(AppState.Stoped);
                    return false;
                }
            }
            catch (SocketException soex)
            {
                SetAppState(AppState.Stoped);
                SysLogsManager.Instance.AddLogs("【 WXSocketClient 】连接外网失败:" + soex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="json">消息</param>
        public void Send(string json)
        {
            try
            {
                // Every outgoing message ends with a newline, the same delimiter OnReceive splits
                // incoming text on.
                var bytes = Encoding.UTF8.GetBytes(string.Format("{0}\n", json));
                var result = _client.Send(bytes, bytes.Length);
                //发送失败的逻辑
                if (!result && json.Contains("pong"))
                {
                    // Only payloads containing "pong" are retried; other failed sends are dropped
                    // without notice. After the first failure there is one immediate retry, then
                    // up to two more each one second later: four attempts in all, blocking the
                    // calling thread for up to two seconds.
                    int sendTimes = 1;
                    result = _client.Send(bytes, bytes.Length);
                    while (!result && sendTimes < 3)
                    {
                        System.Threading.Thread.Sleep(1000);
                        result = _client.Send(bytes, bytes.Length);
                        sendTimes++;
                    }
                    // If every attempt failed, the pong loop is stopped and the connection
                    // restarted with the stored command.
                    if (!result)
                    {
                        //关闭每30秒连接
                        if (pongTimer != null)
                            pongTimer.Dispose();
                        SysLogsManager.Instance.AddLogs("【 WXSocketClient 】发送pong消息失败");

                        Stop();
                        // 重连
                        Connect(command);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so callers of Send never see a failure.
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message);
            }
        }

        /// <summary>
        /// 关闭小程序通讯服务
        /// </summary>
        private void Stop()
        {
            // Marks the state Stoped even when nothing was connected. If _client.Stop throws, the
            // state is left unchanged and the error is only logged.
            try
            {
                _client.Stop();
                SetAppState(AppState.Stoped);
                SysLogsManager.Instance.AddLogs(string.Format("【 WXSocketClient 】释放旧的通讯连接"));
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "WXSocketClient");
            }
        }

        /// <summary>
        /// 座位点菜
        /// </summary>
        private void SeatOrder(WXMsgModel data)
        {
            // The command builds the reply JSON and Send returns it over the socket. With no
            // command set, nothing happens.
            if (command != null)
            {
                Send(command.AddSeatOrder(data));
            }
        }

        /// <summary>
        /// 获取消费记录
        /// </summary>
        private void GetOrderGoods(WXMsgModel data)
        {
            // Same pattern as SeatOrder: the command produces the order-info reply and Send
            // transmits it.
            if (command != null)
            {
                Send(command.GetOrderInfo(data));
            }
        }

        /// <summary>
        /// 座位消费
        /// </summary>
        /// <param name="data">消费的单据</param>
        private void OrderCheckout(WXMsgModel data)
        {
            // Unlike the other handlers, this sends nothing itself; only Checkout is called.
            if (command != null)
            {
                command.Checkout(data);
            }
        }

        /// <summary>
        /// 与服务器登录
        /// </summary>
        private void LoginServer()
        {
            //请求验证串
            WXResponseData wxResponseData = new WXResponseData
            {
                Method = "wechat.WeChatAppUserTokenForWorkermanController.getToken",
                Version = "0.0.1",
                ClientId = _clientId,
                EncryptStr = "YOUR_ENCRYPT_STR",
                From = "we_chat_app"
            };
            // The token request is posted synchronously to TokenApi, and an empty response stops
            // the connection and reconnects.
            string tokenRequestJson = JsonConvert.SerializeObject(wxResponseData);
            SysLogsManager.Instance.AddLogs(string.Format("【 WXSocketClient 】申请 Param:{0}", wxResponseData.Method));
            string data = HttpBaseHelper.Instance.GetHttpData(TokenApi, tokenRequestJson, "post");
            SysLogsManager.Instance.AddLogs(string.Format("【 WXSocketClient 】申请token:{0}", string.IsNullOrEmpty(data) ? "失败" : "成功"));
            if (string.IsNullOrEmpty(data))
            {
                Stop();
                // 重连
                Connect(command);
                return;
            }
            //返回的数据解析成实体类
            TokenData jsonToData = JsonConvert.DeserializeObject<TokenData>(data);
            // A null token object sends nothing, leaving the connection open without a login. The
            // nested Data and Group initialisers set properties on objects WXResponseData2 must
            // already hold. Position is the same path as the sixth entry of groupList.
            if (jsonToData != null)
            {
              //登录内容
              WXResponseData2 wxResponseData2 = new WXResponseData2
              {
                 Action = "login",
                 Timestamp = DatetimeHelper.GetTimeStamp(DateTime.Now),
                 Data =
                 {
                   Token = jsonToData.Token,
                   Group =
                   {
                    AutoMaster = new List<string>().ToArray(),
                    Position = string.Format("{0}/csharp/master/{1}/{2}/{3}", groupRoot, SystemValue.EngineId, SystemValue.MainUserId, SystemValue.MasterId),
                    Join = groupList.ToArray()
                   }
                 }
              };
              // The login goes out as one newline-terminated line, and its receipt is handled in
              // the "login" case of DealWXMsg.
              var loginJson = JsonConvert.SerializeObject(wxResponseData2);
              Send(loginJson);
            }
        }


        /// <summary>
        /// 点加菜
        /// </summary>
        /// <param name="data">消息对象</param>
        private void AddSnackOrder(WXMsgModel data)
        {
            // Snack orders follow the same reply-through-Send pattern, and are skipped when there
            // is no command.
            if (command != null)
            {
                Send(command.AddSnackOrder(data));
            }
        }

        /// <summary>
        /// 余额锁定消费
        /// </summary>
        /// <param name="data">消费的单据</param>
        private void SeatOrderCheck(WXMsgModel data)
        {
            // The balance-locked consumption reply comes from the command and is sent back.
            if (command != null)
            {
                Send(command.SeatOrderCheck(data));
            }
        }

        /// <summary>
        /// 处理担保消费
        /// </summary>
        private void SeatOrderWithEarnest(WXMsgModel data)
        {
            // The earnest-payment reply comes from the command. DealWXMsg then decides whether an
            // auto checkout follows.
            if (command != null)
            {
                Send(command.SeatOrderWithEarnest(data));
            }
        }


        /// <summary>
        /// 转义 JSON 字符串内容（不含引号）
        /// </summary>
        private static string EscapeJson(object value)
        {
            // JsonConvert.ToString returns a quoted JSON string literal, and dropping the first
            // and last characters leaves only the escaped content for splicing into a template.
            // For example, ab"c becomes ab\"c. A null value becomes an empty string.
            var quoted = JsonConvert.ToString(Convert.ToString(value) ?? string.Empty);
            return quoted.Substring(1, quoted.Length - 2);
        }

        /// <summary>
        /// One lock serves both singleton creation and receive handling.
        /// </summary>
        private readonly static object obj_Root = new object();

        /// <summary>
        /// Starts as Stoped so the first Connect call actually tries to connect.
        /// </summary>
        AppState _appState = AppState.Stoped;

        /// <summary>
        /// Built once in the constructor and copied into Join on each login.
        /// </summary>
        private List<string> groupList;

        /// <summary>
        /// Replaced on every successful login receipt.
        /// </summary>
        private Action pongAction;

        /// <summary>
        /// Subscription to the pong loop. It is disposed on a failed login, on close and on a
        /// failed pong send, and reassigned on each successful login.
        /// </summary>
        private IDisposable pongTimer;

        /// <summary>
        /// Holds the text of chunks that have not yet ended in a newline. It is only touched while
        /// obj_Root is held.
        /// </summary>
        private StringBuilder msgBuffer = new StringBuilder();

        /// <summary>
        /// Shared across receive callbacks so a character split between chunks is completed. It
        /// must only be used under obj_Root.
        /// </summary>
        private readonly Decoder utf8Decoder = Encoding.UTF8.GetDecoder();
    }
}
