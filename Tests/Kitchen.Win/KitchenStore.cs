/*
 * Gives each test its own kitchen environment. It points the static SqliteDB.DbPath at a new
 * temporary file and PublicHande.ServerPort at a free loopback port, then answers HTTP requests on
 * that port from a background thread. A request's path without slashes is taken as the interface
 * name; its body is recorded in Posts, and the reply is looked up in Replies or else is a
 * result:false body. Dispose closes the listener, which ends the serving thread, and deletes the
 * database file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Kitchen.Data;
using Kitchen.Win.UIHande;

namespace QUADETRA.Tests.KitchenWin
{
    /// <summary>
    /// A fresh local kitchen store (created from its schema on first use) and an HttpListener on
    /// 127.0.0.1 that answers each kitchen interface name with a fixed JSON body.
    /// </summary>
    public sealed class KitchenStore : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        public readonly Dictionary<string, string> Replies = new Dictionary<string, string>();
        public readonly List<string> Posts = new List<string>();

        public KitchenStore()
        {
            SqliteDB.DbPath = Path.Combine(Path.GetTempPath(), "kitchen_" + Guid.NewGuid().ToString("N") + ".db");
            // Port 0 lets the system choose a free port; the probe is stopped so that HttpListener
            // can bind the same number.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            PublicHande.ServerPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", PublicHande.ServerPort));
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                // Once Dispose closes the listener, GetContext throws one of these exceptions and
                // the thread returns.
                try { ctx = _listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                string name = ctx.Request.Url.AbsolutePath.Trim('/');
                using (StreamReader r = new StreamReader(ctx.Request.InputStream))
                    lock (Posts) Posts.Add(name + "?" + r.ReadToEnd());
                string body;
                if (!Replies.TryGetValue(name, out body))
                    body = "{\"result\":false,\"msg\":\"unknown\",\"data\":null}";
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                ctx.Response.ContentType = "application/json";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
            // A failure to delete, for example while the file is still open, is ignored.
            if (File.Exists(SqliteDB.DbPath))
                try { File.Delete(SqliteDB.DbPath); } catch (IOException) { }
        }
    }
}
