/*
 * Static network helpers built on Dns, NetworkInformation and Ping. GetLocalIP and the three
 * validators check address text by regex or by splitting on dots, each with its own rules.
 * GetGateway, IsPingIP and the TestNet methods decide reachability by sending ICMP echoes.
 * PortInUse looks only at active TCP listeners, and no state is kept between calls.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using LorveZo.Tool.Config;

namespace MiviDor.Common
{
    public class NetIpClass
    {
        /// <summary>
        /// 获取本机IP
        /// </summary>
        /// <returns></returns>
        public static string GetLocalIP()
        {
            //获取本机IP
            var mIP = "";
            string HostName = Dns.GetHostName(); //得到主机名  
            IPHostEntry iPEntry = Dns.GetHostEntry(HostName);
            // Addresses are tried last to first; IPv6 text has no dotted quad, so IsRightIP skips
            // it.
            foreach (var ipa in iPEntry.AddressList.Reverse())
            {
                if (IsRightIP(ipa.ToString()))
                {
                    mIP = ipa.ToString();
                    // An address starting with "0." is kept but the search goes on, so any later
                    // address that passes replaces it; with no passing address the result is
                    // empty.
                    if (mIP.IndexOf("0.") == 0) continue;
                    else break;
                }
            }

            return mIP;
        }

        /// <summary>
        /// 获取有效网关
        /// </summary>
        /// <returns></returns>
        public static string GetGateway()
        {
            var gateWay = "";
            NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (var netWork in networkInterfaces)
            {
                var ipProperties = netWork.GetIPProperties();
                var gatewayIpAddrCol = ipProperties.GatewayAddresses;
                foreach (var gIpAddr in gatewayIpAddrCol)
                {
                    // Each gateway is pinged with a 1 s timeout, so every silent gateway adds up
                    // to a second; the first one that answers is returned, else "".
                    if (IsPingIP(gIpAddr.Address.ToString()))
                    {
                        gateWay = gIpAddr.Address.ToString();
                        break;
                    }
                }

                if (gateWay.Length > 0) break;
            }

            return gateWay;
        }

        /// <summary>
        /// 是否为IP地址
        /// </summary>
        /// <param name="strIPadd"></param>
        /// <returns></returns>
        public static bool IsRightIP(string strIPadd)
        {
            // The pattern is not anchored, so it matches a dotted quad anywhere in the text.
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}");
            if (reg.IsMatch(strIPadd))
            {
                string[] strIPadds = strIPadd.Split('.');
                // Example: "a.1.2.3.4.5" matches the pattern and splits into 6 parts, then
                // int.Parse("a") throws, which is logged and gives false; "1.2.3.4.5" splits into
                // 5 parts and is rejected.
                if (strIPadds.Length == 4 || strIPadds.Length == 6)
                {
                    try
                    {
                        if (int.Parse(strIPadds[0]) < 256 && int.Parse(strIPadds[1]) < 256 && int.Parse(strIPadds[2]) < 256 && int.Parse(strIPadds[3]) < 256)
                            return true;
                        else
                            return false;
                    }
                    catch (Exception ex)
                    {
                        SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message);
                        return false;
                    }
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// 判ip地址是否准确
        /// </summary>
        /// <param name="strIP">ip地址</param>
        /// <returns>true or false</returns>
        public static bool IsPingIP(string strIP)
        {
            // Returns true only when the reply status is Success; a timeout, an unreachable host
            // or an exception gives false.
            try
            {
                var p = new System.Net.NetworkInformation.Ping();
                var t = p.Send(strIP, 1000); //超时 1s
                return t.Status == IPStatus.Success;
            }
            catch
            {
                return false;
            }
        }

        public static bool IsIP(string ip)
        {
            if (string.IsNullOrEmpty(ip))
            {
                return false;
            }
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
            return regex.IsMatch(ip);
        }

        public static bool CheckIPAddr(string strIP)
        {
            if (string.IsNullOrEmpty(strIP))
            {
                return false;
            }
            bool bVaild = true;
            int iValue = 0;
            string[] iIPItems = strIP.Split('.');
            // Needs at least four parts with the first four non-empty; extra parts are accepted if
            // each is 0 to 255, so "1.2.3.4.5" gives true.
            if ((iIPItems.Length < 4) || string.IsNullOrEmpty(iIPItems[0]) || string.IsNullOrEmpty(iIPItems[1]) ||
                string.IsNullOrEmpty(iIPItems[2]) || string.IsNullOrEmpty(iIPItems[3]))
            {
                bVaild = false;
            }
            else
            {
                for (int i = 0; i < iIPItems.Length; i++)
                {
                    if ((!int.TryParse(iIPItems[i], out iValue)) || (iValue < 0) || (iValue > 0xff))
                    {
                        bVaild = false;
                        break;
                    }
                }
            }
            return bVaild;
        }

        public static bool TestNetConnectity(string strIP)
        {
            if (!IsIP(strIP))
            {
                return false;
            }
            Ping ping = new Ping();
            PingOptions PingPara = new PingOptions();
            PingPara.DontFragment = true;
            // The 32-character text is sent as 32 ASCII bytes with fragmentation disallowed.
            string data = "testtesttesttesttesttesttesttest";
            byte[] buffer = System.Text.Encoding.ASCII.GetBytes(data);
            // A reply slower than 120 ms counts as a failure.
            int timeount = 120;
            PingReply pingReply = ping.Send(strIP, timeount, buffer, PingPara);
            if (pingReply.Status == IPStatus.Success)   //ping服务器成功
            {
                return true;
            }
            return false;
        }

        public static bool TestNetConnected(string strIP, int WaitSecond, int iTestTimes)
        {
            // The loop makes iTestTimes - 1 tries with WaitSecond seconds of sleep after each
            // failure, then makes one last try. For example, iTestTimes 3 and WaitSecond 2 give up
            // to three pings and 4 s of waiting, while 1 or less gives a single ping.
            for (int i = 0; i < iTestTimes - 1; i++)
            {
                if (TestNetConnectity(strIP))
                {
                    return true;
                }
                System.Threading.Thread.Sleep(WaitSecond * 1000);
            }
            return TestNetConnectity(strIP);
        }

        public static bool PortInUse(int port)
        {
            bool inUse = false;
            System.Net.NetworkInformation.IPGlobalProperties ipProperties = IPGlobalProperties.GetIPGlobalProperties();
            // Only TCP listening sockets are checked, on any local address; UDP ports and open TCP
            // connections are not.
            System.Net.IPEndPoint[] ipEndPoints = ipProperties.GetActiveTcpListeners();
            foreach (IPEndPoint endPoint in ipEndPoints)
            {
                if (endPoint.Port == port)
                {
                    inUse = true;
                    break;
                }
            }
            return inUse;
        }
    }
}
