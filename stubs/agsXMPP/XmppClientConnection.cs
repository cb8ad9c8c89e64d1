// Plain stand-in for agsXMPP: XmppClientConnection. It keeps its settings and handlers but has no
// transport to a push server, so Open never logs in: it reports on a pool thread, through
// OnError, that the connection could not be opened, and Send has nowhere to deliver a stanza.
using System;
using System.Threading;
using agsXMPP.protocol.client;
using agsXMPP.protocol.extensions.caps;
using agsXMPP.protocol.iq.disco;

namespace agsXMPP
{
    public delegate void ObjectHandler(object sender);

    public delegate void ErrorHandler(object sender, Exception ex);

    /// <summary>A client connection to an XMPP server.</summary>
    public class XmppClientConnection
    {
        private readonly Capabilities capabilities = new Capabilities();
        private readonly DiscoInfo discoInfo = new DiscoInfo();
        private volatile bool open;

        public event ErrorHandler OnError;

        public event PresenceHandler OnPresence;

        public event MessageHandler OnMessage;

        public event ObjectHandler OnLogin;

        public event IqHandler OnIq;

        public string Server { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public string Resource { get; set; }

        public int Priority { get; set; }

        public int Port { get; set; }

        public bool UseSSL { get; set; }

        public bool UseStartTLS { get; set; }

        public bool AutoResolveConnectServer { get; set; }

        public string ConnectServer { get; set; }

        public bool UseCompression { get; set; }

        public bool RegisterAccount { get; set; }

        public bool EnableCapabilities { get; set; }

        public string ClientVersion { get; set; }

        public Capabilities Capabilities
        {
            get { return capabilities; }
        }

        public DiscoInfo DiscoInfo
        {
            get { return discoInfo; }
        }

        /// <summary>Starts connecting; the outcome comes back through the events, never from this call.</summary>
        public void Open()
        {
            if (string.IsNullOrEmpty(Server) || string.IsNullOrEmpty(Username))
            {
                throw new InvalidOperationException("Server and Username must be set before Open.");
            }
            open = true;
            string target = AutoResolveConnectServer || string.IsNullOrEmpty(ConnectServer) ? Server : ConnectServer;
            ThreadPool.QueueUserWorkItem(state =>
            {
                if (!open)
                {
                    return;
                }
                open = false;
                ErrorHandler handler = OnError;
                if (handler != null)
                {
                    handler(this, new NotSupportedException("This build has no XMPP transport; " + target + ":" + Port + " is not reached."));
                }
            });
        }

        /// <summary>Ends the connection attempt.</summary>
        public void Close()
        {
            open = false;
        }

        /// <summary>Sends a stanza; without a transport it is not delivered.</summary>
        public void Send(Stanza stanza)
        {
            if (stanza == null)
            {
                throw new ArgumentNullException("stanza");
            }
        }
    }
}
