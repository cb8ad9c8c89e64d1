/*
 * Listens on Port for pushes from the ordering system. Each TCP connection carries one UTF-8 JSON
 * message that ends when the sender closes the connection. The text and the sender's IP go to
 * SocketOrederDishes subscribers.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Kitchen.Sockets
{
    /// <summary>
    /// 接收点餐系统推送(注册时上报的8885端口), 每个连接发送一条Json消息
    /// </summary>
    public static class SocketServer
    {
        /// <summary>
        /// 监听端口
        /// </summary>
        public static int Port = 8885;

        private static TcpListener _listener;

        /// <summary>
        /// 收到消息: Json内容, 发送方IP
        /// </summary>
        public static event Action<string, string> SocketOrederDishes;

        /// <summary>
        /// 开启监听
        /// </summary>
        public static void Start()
        {
            // A second Start returns without binding again; Port must be set before the first
            // call.
            if (_listener != null)
                return;
            _listener = new TcpListener(IPAddress.Any, Port);
            _listener.Start();
            Thread th = new Thread(() =>
            {
                while (true)
                {
                    // Accepts forever on a background thread, which does not keep the process
                    // alive; each client is read on a pool thread.
                    TcpClient client = _listener.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(s => Receive(client));
                }
            }) { IsBackground = true };
            th.Start();
        }

        private static void Receive(TcpClient client)
        {
            using (client)
            using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8))
            {
                // ReadToEnd returns only when the sender shuts down its side, so a sender that
                // keeps the connection open holds this pool thread.
                string json = reader.ReadToEnd();
                string ip = ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
                // Subscribers run on the pool thread, not the UI thread.
                if (SocketOrederDishes != null)
                    SocketOrederDishes(json, ip);
            }
        }
    }
}
