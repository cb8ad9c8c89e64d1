/*
 * Reads host facts: the machine's IPv4 address, the IPv4 addresses of physical Ethernet adapters,
 * and installed RAM in GB. An adapter whose name contains vethernet, in any letter case, counts as
 * virtual; GetIPAddressV4 uses IsVirtualIp to skip such addresses, and GetIPV4Address skips such
 * adapters directly. The single address is cached in a static field after the first successful
 * lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows;
using LorveZo.Tool.TraceManager;

namespace LorveZo.Tool.SysInfoTool
{
    public class SysInfo
    {
        /// <summary>
        /// Cache for GetIPAddressV4; stays null until a non-virtual IPv4 address is found and is
        /// then never refreshed while the process runs.
        /// </summary>
        static string str_IPV4;

        /// <summary>
        /// IPV4地址
        /// </summary>
        public static string Str_IPV4
        {
            get
            {
                return SysInfo.GetIPAddressV4();
            }
        }

        /// <summary>
        /// Instance-level access to the same cached address as Str_IPV4.
        /// </summary>
        public string Str2_IPV4
        {
            get
            {
                return SysInfo.GetIPAddressV4();
            }
        }

        /// <summary>
        /// 获取IP4本地IP地址
        /// </summary>
        /// <returns></returns>
        public static string GetIPAddressV4()
        {
            // While the cache is empty each call repeats the DNS lookup, and a host with no
            // qualifying address gets null every time.
            if (string.IsNullOrEmpty(str_IPV4))
            {
                IPHostEntry ipHostEntry = Dns.GetHostEntry(Dns.GetHostName());
                foreach (IPAddress ipAddress in ipHostEntry.AddressList)
                {
                    // Takes the first IPv4 entry in DNS order not bound to a vEthernet adapter: if
                    // the list holds a vEthernet address and then a physical-card address, the
                    // second is cached and returned.
                    if (ipAddress.AddressFamily == AddressFamily.InterNetwork && !IsVirtualIp(ipAddress))
                    {
                        str_IPV4 = ipAddress.ToString();
                        break;
                    }
                }
            }
            return str_IPV4;
        }

        /// <summary>
        /// 获取多个IP4本地IP地址
        /// </summary>
        /// <returns></returns>
        public static List<IPAddress> GetIPV4Address()
        {
            List<IPAddress> ipv4List = new List<IPAddress>();
            // Only adapters of type Ethernet are considered, so wireless adapters add nothing to
            // either list.
            var networkInterfaces = NetworkInterface.GetAllNetworkInterfaces().Where(p => p.NetworkInterfaceType == NetworkInterfaceType.Ethernet);
            if (networkInterfaces != null)
            {
                foreach (NetworkInterface ni in networkInterfaces)
                {
                    // Skips virtual adapters by name, the inverse of the test in IsVirtualIp.
                    if (!ni.Name.ToLower().Contains("vethernet"))
                    {
                        IPInterfaceProperties ipInterface = ni.GetIPProperties();
                        foreach (UnicastIPAddressInformation unic in ipInterface.UnicastAddresses)
                        {
                            if (unic.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                ipv4List.Add(unic.Address);
                            }
                        }
                    }
                }

            }
            return ipv4List;
        }

        /// <summary>
        /// 判断是否是虚拟IP
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <returns>true :虚拟IP false:非虚拟IP</returns>
        public static bool IsVirtualIp(IPAddress ipAddress)
        {
            try
            {
                var networkInterfaces = NetworkInterface.GetAllNetworkInterfaces().Where(p => p.NetworkInterfaceType == NetworkInterfaceType.Ethernet);
                if (networkInterfaces != null)
                {
                    foreach (NetworkInterface ni in networkInterfaces)
                    {
                        if (ni.Name.ToLower().Contains("vethernet"))
                        {
                            IPInterfaceProperties ipInterface = ni.GetIPProperties();
                            foreach (UnicastIPAddressInformation unic in ipInterface.UnicastAddresses)
                            {
                                if (unic.Address.AddressFamily == AddressFamily.InterNetwork)
                                {
                                    // Addresses are compared by their text form, so two IPAddress
                                    // objects with the same IPv4 value match.
                                    if (unic.Address.ToString() == ipAddress.ToString())
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            // Also reached when enumeration throws, because the catch is empty: an error counts as
            // not virtual.
            return false;
        }

        /// <summary>
        /// 或去系统安装内存条总内存大小(单位GB)
        /// </summary>
        /// <returns></returns>
        public static double GetPhisicalMemory()
        {
            try
            {
                double totalMemory = 0;//总内存
                ManagementClass mc = new ManagementClass("Win32_PhysicalMemory");
                ManagementObjectCollection moc = mc.GetInstances();
                // Capacity is in bytes; the two long divisions truncate to whole MiB before the
                // double division, and each module is rounded to one decimal before summing:
                // 8589934592 gives 8192, then 8.0, and two such modules total 16.0.
                foreach (ManagementObject mo in moc)
                {
                    //计算内存    
                    totalMemory += Math.Round(long.Parse(mo.Properties["Capacity"].Value.ToString()) / 1024L / 1024L / 1024d, 1);
                }
                moc.Dispose();
                mc.Dispose();
                return totalMemory;
            }
            catch
            {
                // Any WMI or parsing failure is reported as 0.
                return 0;
            }

        }

    }
}
