/*
 * The constructor starts the server and one background task serves it until Dispose. A free port
 * is found by binding a TcpListener to port 0 and releasing it; the HttpListener then takes that
 * port on 127.0.0.1. Requests are handled one at a time: the body is read, then the Last*
 * properties and Bodies are updated. The reply registered in Replies for the request's path, or
 * else the constructor's reply, is sent as JSON. Dispose closes the listener, which makes
 * GetContext throw and ends the loop.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace QUADETRA.Tests.Common
{
    /// <summary>
    /// The local back-office HTTP service as the tests need it: an HttpListener on 127.0.0.1 that
    /// answers every request with one fixed reply (or the reply set for its path) and keeps the
    /// last request it saw and the last body posted to each path.
    /// </summary>
    public sealed class LocalHttpServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _reply;

        public int Port { get; private set; }
        public string LastMethod { get; private set; }
        public string LastPath { get; private set; }
        public string LastBody { get; private set; }
        /// <summary>
        /// Looked up by AbsolutePath, so the query string does not matter: a request to
        /// /order/123/?sig=x gets the reply stored under "/order/123/".
        /// </summary>
        public readonly ConcurrentDictionary<string, string> Replies = new ConcurrentDictionary<string, string>();
        public readonly ConcurrentDictionary<string, string> Bodies = new ConcurrentDictionary<string, string>();

        public LocalHttpServer(string reply)
        {
            _reply = reply;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", Port));
            _listener.Start();
            Task.Run(() => Serve());
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); }
                catch { return; }
                using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                {
                    LastBody = reader.ReadToEnd();
                }
                LastMethod = ctx.Request.HttpMethod;
                LastPath = ctx.Request.Url.AbsolutePath;
                // A later request to the same path overwrites the body stored for it.
                Bodies[LastPath] = LastBody;
                string reply;
                var bytes = Encoding.UTF8.GetBytes(Replies.TryGetValue(LastPath, out reply) ? reply : _reply);
                ctx.Response.ContentType = "application/json; charset=utf-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
