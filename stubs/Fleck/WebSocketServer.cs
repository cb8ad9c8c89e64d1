// Stand-in for the Fleck WebSocket server library: WebSocketServer accepts TCP clients on the
// location's port, and each one becomes a WebSocketConnection once its handshake is read.
using System;
using System.Net;
using System.Net.Sockets;

namespace Fleck
{
    /// <summary>A WebSocket server listening on the address and port of a ws:// location.</summary>
    public class WebSocketServer : IDisposable
    {
        private readonly IPAddress address;
        private readonly int port;
        private TcpListener listener;
        private Action<IWebSocketConnection> config;

        public WebSocketServer(string location)
        {
            Uri uri = new Uri(location);
            // Any scheme but ws throws here; Fleck also serves wss when a certificate is set.
            if (uri.Scheme != "ws")
            {
                throw new FormatException("Only ws:// locations are served: " + location);
            }
            Location = location;
            port = uri.Port;
            IPAddress parsed;
            if (IPAddress.TryParse(uri.Host, out parsed))
            {
                address = parsed;
            }
            else
            {
                // Host names are resolved here, localhost to loopback and others to their first
                // DNS address; Fleck throws FormatException for a host that is not an IP address.
                address = uri.Host == "localhost" ? IPAddress.Loopback : Dns.GetHostAddresses(uri.Host)[0];
            }
        }

        public string Location { get; private set; }

        /// <summary>Starts listening; config is called for every new connection before its handshake is answered.</summary>
        public void Start(Action<IWebSocketConnection> config)
        {
            this.config = config;
            listener = new TcpListener(address, port);
            listener.Start();
            FleckLog.Write(LogLevel.Info, "Server started at " + Location);
            listener.BeginAcceptTcpClient(OnAccept, listener);
        }

        private void OnAccept(IAsyncResult result)
        {
            TcpListener current = (TcpListener)result.AsyncState;
            TcpClient client;
            try
            {
                client = current.EndAcceptTcpClient(result);
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (SocketException ex)
            {
                FleckLog.Write(LogLevel.Error, "Accept failed.", ex);
                client = null;
            }
            try
            {
                current.BeginAcceptTcpClient(OnAccept, current);
            }
            catch (ObjectDisposedException)
            {
            }
            if (client != null)
            {
                FleckLog.Write(LogLevel.Debug, "Client connected from " + client.Client.RemoteEndPoint);
                WebSocketConnection connection = new WebSocketConnection(client);
                if (config != null)
                {
                    config(connection);
                }
                connection.StartReceiving();
            }
        }

        public void Dispose()
        {
            if (listener != null)
            {
                listener.Stop();
                listener = null;
            }
        }
    }
}
