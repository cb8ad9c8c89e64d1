/*
 * Listens for UDP datagrams on port 10800 on a background thread and records each distinct sender
 * address as an IpServerAddress of type Other, keyed by its text. OpenMonitor acts as a toggle: a
 * call while stopped starts listening, and a call while running aborts the thread and closes the
 * socket. Each call first replaces the address table with an empty one. GetAddressList copies the
 * table's current values into a new ObservableCollection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LorveZo.Tool.Config;

namespace MiviDor.Client
{
    /// <summary>
    /// 接收探测帧
    /// </summary>
    public static class ReceiveProbe
    {
        /// <summary>
        /// Held around each blocking Receive and the table update that follows it.
        /// </summary>
        public static readonly object obj_lock = new object();
        /// <summary>
        /// 是否正在接收数据
        /// </summary>
        public static bool IsUdpcRecvStart = false;
        /// <summary>
        /// 监听广播
        /// </summary>
        private static UdpClient udpcRecv;

        /// <summary>
        /// 监听线程
        /// </summary>
        private static Thread thrRecv;

        /// <summary>
        /// 监听到的IP
        /// </summary>
        private static Dictionary<string, IpServerAddress> AddressList { get; set; }

        /// <summary>
        /// 接收数据
        /// </summary>
        private static void ReceiveMessage()
        {
            var remote = new IPEndPoint(IPAddress.Any, 0);
            while (IsUdpcRecvStart)
            {
                try
                {
                    lock (obj_lock)
                    {
                        // Only the sender's address is recorded; a sender already in the table
                        // leaves it unchanged.
                        byte[] b = udpcRecv.Receive(ref remote);
                        if (!AddressList.ContainsKey(remote.Address.ToString()))
                        {
                            AddressList.Add(remote.Address.ToString(), new IpServerAddress() { IP = remote.Address.ToString(), IPType = IpTypeEnum.Other });
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failed receive is logged, and the loop tries again while IsUdpcRecvStart
                    // stays true.
                    SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message);
                }
            }
        }

        /// <summary>
        /// 开始监听广播
        /// </summary>
        public static void OpenMonitor()
        {
            // This runs on stop calls too, so stopping also empties the list GetAddressList
            // returns.
            AddressList = new Dictionary<string, IpServerAddress>();

            ThreadStart receiveThread = () =>
             {
                 ReceiveMessage();
             };

            if (!IsUdpcRecvStart)
            {
                if (udpcRecv == null)
                {
                    // The socket is kept between starts and is made again only after a stop has
                    // set it to null.
                    udpcRecv = new UdpClient(10800); 
                }
                udpcRecv.EnableBroadcast = true;
                thrRecv = new Thread(receiveThread) { IsBackground = true };
                IsUdpcRecvStart = true;
                thrRecv.Start();
            }
            else
            {
                thrRecv.Abort();  //终止线程
                udpcRecv.Close();
                udpcRecv = null;
                IsUdpcRecvStart = false;
            }
        }

        /// <summary>
        /// 获取IP列表
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<IpServerAddress> GetAddressList()
        {
            var list = new ObservableCollection<IpServerAddress>();
            if (AddressList != null)
            {
                foreach (var item in AddressList)
                {
                    // IpServerAddress has no Equals override, so this compares references; each
                    // table value is a separate object, so each one is added once.
                    if (!list.Contains(item.Value))
                    {
                        list.Add(item.Value);
                    }
                }
            }

            return list;
        }
    }

    /// <summary>
    /// IP地址
    /// </summary>
    public class IpServerAddress
    {
        /// <summary>
        /// IP地址
        /// </summary>
        public string IP { get; set; }

        /// <summary>
        /// IP类型
        /// </summary>
        public IpTypeEnum IPType { get; set; }
        /// <summary>
        /// IP名称
        /// </summary>
        public string IpName
        {
            get
            {
                var serverName = IP;
                // Enum values not listed here give the bare IP, and Custom gives fixed text
                // without the IP.
                switch (IPType)
                {
                    case IpTypeEnum.Localhost:
                        serverName = $"{"本机"}({IP})";
                        break;
                    case IpTypeEnum.Other:
                        serverName = $"{"其它"}({IP})";
                        break;
                    case IpTypeEnum.Custom:
                        serverName = "手动输入";
                        break;
                }
                return serverName;
            }
        }
    }
}
