/*
 * Runs the host side of a LAN link with sub-machines. A listener thread accepts clients and starts
 * one receive thread per client. _clients tracks each live connection with the device_sid it
 * registered. Incoming JSON either registers a device or asks the host to print, and outgoing
 * notices go to every connected client. _clientsLock guards the dictionary, which the accept
 * thread, the receive threads and NoticeClientMsg all use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json.Linq;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.TraceManager;

namespace MiviDor.Client
{
    /// <summary>
    /// 主机的局域网Socket服务：从机(SubMachineSocket)连到6501端口，发来 {"action","value","device_sid"}；
    /// 主机用 NoticeClientMsg 向所有从机发送 "action:value"
    /// </summary>
    public class SocketServer
    {
        private const int Port = 6501;
        private static readonly object ObjRoot = new object();
        private static SocketServer _instance;

        private readonly object _clientsLock = new object();
        /// <summary>
        /// The value stays "" until the client sends reg, then holds its device_sid; the entry is
        /// removed when that client's receive loop ends.
        /// </summary>
        private readonly Dictionary<TcpClient, string> _clients = new Dictionary<TcpClient, string>();
        private TcpListener _listener;

        private SocketServer()
        {
        }

        public static SocketServer Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (ObjRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new SocketServer();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// 启动服务，已启动时直接返回
        /// </summary>
        public void StartServer()
        {
            // Shares the singleton's lock so two concurrent starts cannot both bind the port. A
            // failed start leaves _listener null, so a later call tries again.
            lock (ObjRoot)
            {
                if (_listener != null) return;
                try
                {
                    var listener = new TcpListener(IPAddress.Any, Port);
                    listener.Start();
                    _listener = listener;
                    new Thread(() => AcceptLoop(listener)) { IsBackground = true }.Start();
                }
                catch (SocketException ex)
                {
                    SysLogsManager.Instance.AddLogs("【SocketServer】启动失败" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 通知所有从机
        /// </summary>
        /// <param name="action">通知类型，如 refresh_sub_seat</param>
        /// <param name="value">内容</param>
        public void NoticeClientMsg(string action, string value)
        {
            // For example, action "refresh_sub_seat" with value "3" sends the bytes of
            // "refresh_sub_seat:3", with no terminator, to every connection, registered or not.
            var bytes = Encoding.UTF8.GetBytes(string.Format("{0}:{1}", action, value));
            List<TcpClient> clients;
            lock (_clientsLock)
            {
                // The snapshot is taken under the lock and sent outside it, so a slow write does
                // not block other threads and a removal during sending cannot break enumeration.
                clients = _clients.Keys.ToList();
            }
            foreach (var client in clients)
            {
                Send(client, bytes);
            }
        }

        private void AcceptLoop(TcpListener listener)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    // Any accept failure ends the loop. _listener stays set, so StartServer will
                    // not start another listener.
                    return;
                }
                lock (_clientsLock)
                {
                    _clients[client] = "";
                }
                new Thread(() => ReceiveLoop(client)) { IsBackground = true }.Start();
            }
        }

        private void ReceiveLoop(TcpClient client)
        {
            var buffer = new byte[4096];
            try
            {
                var stream = client.GetStream();
                int length;
                // Each Read is decoded and parsed as one whole message. Read returns zero when the
                // client closes, which ends the loop just as an exception does.
                while ((length = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    OnMessage(client, Encoding.UTF8.GetString(buffer, 0, length));
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("【SocketServer】从机断开" + ex.Message);
            }
            // Both a normal close and a caught error end here, so the client leaves the dictionary
            // and is closed once its loop ends.
            lock (_clientsLock)
            {
                _clients.Remove(client);
            }
            client.Close();
        }

        private void OnMessage(TcpClient client, string str)
        {
            try
            {
                // Text that is not a complete JSON object throws and is logged with the raw text;
                // actions other than the two below are ignored.
                var json = JObject.Parse(str);
                var action = (string)json["action"];
                switch (action)
                {
                    case "reg":
                        lock (_clientsLock)
                        {
                            _clients[client] = (string)json["device_sid"];
                        }
                        // The acknowledgement is the plain text "reg ok", not JSON.
                        Send(client, Encoding.UTF8.GetBytes("reg ok"));
                        break;
                    case "refresh_print":
                        // 从机的打印任务已写入数据库，由主机统一打印
                        ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<InvokePrintEvent>().Publish(true);
                        break;
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("【SocketServer】处理消息失败" + str + ex.Message);
            }
        }

        private void Send(TcpClient client, byte[] bytes)
        {
            try
            {
                client.GetStream().Write(bytes, 0, bytes.Length);
            }
            catch (Exception ex)
            {
                // A failed write is only logged; the client stays in _clients until its receive
                // loop detects the broken connection.
                SysLogsManager.Instance.AddLogs("【SocketServer】发送失败" + ex.Message);
            }
        }
    }
}
