/*
 * Keeps one XMPP client connection for the process. It logs in with DeviceSid as both user and
 * resource, answers server pings and forwards every message body to PushMsgHandler tagged "Xmpp".
 * Online or offline state is published as NetStatusEvent through the Prism event aggregator.
 * DeviceSid must be set before Start. A connection error publishes offline, closes the connection
 * and stores a fixed IP, so the next Start connects to that address instead of resolving the
 * server. Any later online signal clears that IP again. Nothing in this class calls Start after an
 * error.
 */
using System;
using agsXMPP;
using agsXMPP.protocol.client;
using agsXMPP.protocol.iq.disco;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;
using LorveZo.Tool.MefTool;

namespace MiviDor.XMPP
{
    public class XmppHandler
    {
        /// <summary>
        /// Guards creation of the single instance inside Instance.
        /// </summary>
        private static readonly object LockRoot = new object();
        private readonly IEventAggregator eventAggregator;
        private XmppClientConnection _xmppCon1;
        /// <summary>
        /// Static fallback address. Null or empty means the server is auto-resolved. It is set by
        /// OnError and cleared by PublishNetStatus(true).
        /// </summary>
        private static string _serverIp;

        public string DeviceSid { get; set; }

        private static XmppHandler instance;

        public static XmppHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (LockRoot)
                    {
                        if (instance == null)
                        {
                            instance = new XmppHandler();
                        }
                    }
                }
                return instance;
            }
        }

        private XmppHandler()
        {
            // Needs the ServiceLocator to be configured before Instance is first read, or
            // construction fails here.
            eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _xmppCon1 = new XmppClientConnection();
            _xmppCon1.OnError += xmppCon_OnError;
            _xmppCon1.OnPresence += xmppCon_OnPresence;
            _xmppCon1.OnMessage += xmppCon_OnMessage;
            _xmppCon1.OnLogin += xmppCon_OnLogin;
            _xmppCon1.OnIq += xmppCon_OnIq;

            // Hands this aggregator to PushMsgHandler only if it has none yet, so an aggregator
            // already set there is kept.
            if (PushMsgHandler._eventAggregator == null)
            {
                PushMsgHandler._eventAggregator = eventAggregator;
            }
        }

        private void Stop()
        {
            try
            {
                if (_xmppCon1 != null)
                {
                    _xmppCon1.Close();
                }
            }
            catch (Exception e)
            {
                SystemValue.RecordAlertInfoLog(e.StackTrace, e.Message, false);
            }
        }

        public void Start()
        {
            // DeviceSid supplies the user part of the Jid. The server part comes from the fixed
            // domain.
            Jid jid = new Jid(DeviceSid + "@im.push-service.example");
            _xmppCon1.Server = jid.Server;
            _xmppCon1.Username = jid.User;
            _xmppCon1.Password = "<xmpp-password>";
            _xmppCon1.Resource = DeviceSid;
            _xmppCon1.Priority = 10;
            _xmppCon1.Port = 5222;
            _xmppCon1.UseSSL = false;
            // Connects in plain text on port 5222 and upgrades with StartTLS rather than using
            // direct SSL.
            _xmppCon1.UseStartTLS = true;

            // Example: after an error, _serverIp holds the fallback IP, so the else branch pins
            // ConnectServer to it. Once an online status clears it, the next Start resolves the
            // server again.
            if (string.IsNullOrEmpty(_serverIp))
            {
                _xmppCon1.AutoResolveConnectServer = true;
            }
            else
            {
                _xmppCon1.AutoResolveConnectServer = false;
                _xmppCon1.ConnectServer = _serverIp;
            }

            _xmppCon1.UseCompression = false;
            _xmppCon1.RegisterAccount = false;
            _xmppCon1.EnableCapabilities = true;
            _xmppCon1.ClientVersion = "1.0";

            _xmppCon1.Capabilities.Node = "http://www.ag-software.de/miniclient/caps";
            // The identity and the three features below are what this client advertises to service
            // discovery queries.
            _xmppCon1.DiscoInfo.AddIdentity(new DiscoIdentity("pc", "CSharp_YN_Client", "client"));

            _xmppCon1.DiscoInfo.AddFeature(new DiscoFeature("http://jabber.org/protocol/disco#info"));
            _xmppCon1.DiscoInfo.AddFeature(new DiscoFeature("http://jabber.org/protocol/disco#items"));
            _xmppCon1.DiscoInfo.AddFeature(new DiscoFeature("http://jabber.org/protocol/muc"));

            try
            {
                SysLogsManager.Instance.AddLogs("【 XMPP 】开始启动");
                // Only exceptions thrown while calling Open are caught here, and they are logged
                // without publishing a status.
                _xmppCon1.Open();
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs(string.Format("【 XMPP 】启动失败.{0}", ex.Message));
            }
        }

        private void xmppCon_OnIq(object sender, IQ iq)
        {
            try
            {
                // IndexOf must be greater than 0, not just non-negative. For inner XML such as
                // "<ping .../>", "ping" sits at index 1, so it matches.
                if (iq.Type == IqType.get && iq.InnerXml.IndexOf("ping", StringComparison.Ordinal) > 0) //单聊断线判断机制
                {
                    // Replies with an empty result IQ carrying the same Id and swapped addresses.
                    // A successful reply also counts as proof of being online.
                    var returnIq = new IQ { Type = IqType.result, To = iq.From, From = iq.To, Id = iq.Id };
                    _xmppCon1.Send(returnIq);
                    PublishNetStatus(true);
                }
            }
            catch(Exception ex)
            {
                PublishNetStatus(false);
                SysLogsManager.Instance.AddLogs(string.Format("【 XMPP 】 xmppCon_OnIq异常，{0}", ex));
            }
        }

        private static void xmppCon_OnPresence(object sender, Presence pres)
        {
        }

        private void xmppCon_OnLogin(object sender) 
        {
            try
            {
                if (_xmppCon1 != null)  //在线状态
                {
                    // Announces availability after login so the server treats this resource as
                    // online.
                    var presence = new Presence(ShowType.chat, "Online") { Type = PresenceType.available };
                    _xmppCon1.Send(presence);
                    PublishNetStatus(true);
                }
                else  //离线状态
                {
                    PublishNetStatus(false);
                }
            }
            catch(Exception ex)
            {
                PublishNetStatus(false);
                SysLogsManager.Instance.AddLogs(string.Format("【 XMPP 】Login异常。{0}{1}", Environment.NewLine, ex));
            }
        }

        private void xmppCon_OnError(object sender, Exception ex)
        {
            PublishNetStatus(false);
            // Switches to a fixed IP for the next Start. Stop only closes the connection; it does
            // not reconnect.
            _serverIp = "203.0.113.15";
            Stop();
            SysLogsManager.Instance.AddLogs(string.Format("【 XMPP 】异常,使用IP连接。{0}{1}", Environment.NewLine, ex));

        }

        /// <summary>
        /// 处理消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="msg"></param>
        private void xmppCon_OnMessage(object sender, Message msg)
        {
            try
            {
                // Messages without a body are ignored and do not change the published status.
                if (msg == null || msg.Body == null)
                {
                    return;
                }

                // Any message with a body counts as online, which also clears the fallback IP.
                PublishNetStatus(true);

                if (msg.Body != null)
                {
                    if (ConfigManager.Instance.Config.IsDebugMode)
                    {
                        SysLogsManager.Instance.AddLogs(string.Format("【 XMPP A】{0}",msg.Body));
                    }
                    // Passes the whole Message along with its body and the source tag, so
                    // PushMsgHandler can tell XMPP pushes apart.
                    PushMsgHandler.Instance.HandlePushMsg(msg, msg.Body, "Xmpp");

                }
            }
            catch (Exception exception)
            {
                // An exception from the handler chain is treated as going offline.
                PublishNetStatus(false);

                if (msg != null)
                {
                    SysLogsManager.Instance.AddError(string.Format("XMPP OnMessage异常，msg.Body--->{0}\r\n{1}", msg.Body, exception), "");
                }
            }
        }

        /// <summary>
        /// 发布网络状态
        /// </summary>
        /// <param name="status"></param>
        private void PublishNetStatus(bool status)
        {
            // The status is published before the fallback IP is cleared. Without an aggregator,
            // only the clearing happens.
            if (eventAggregator != null)
            {
                eventAggregator.GetEvent<NetStatusEvent>().Publish(status);
            }

            if (status)
            {
                // Clearing on success makes the next Start resolve the server normally again.
                _serverIp = null;
            }
        }

    }
}
