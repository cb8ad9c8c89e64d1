using System;
using System.Text;
using System.Net.Sockets;
using System.Threading;
using System.Net;
using System.Windows;

namespace SenDetector
{
public class Detector
    {
        private static string _Mess = null;
        private static Thread thrSen;
        private static bool IsUdpSenStart = true;
        private static byte[] packet;
        private static UdpClient uc = null;

        public static string Mess
        {
            get { return _Mess; }
            set { _Mess = value; }
        }
        /// <summary>
        /// 启动设备探测
        /// </summary>
        /// <param name="_Text">设备信息</param>
        public static void OpenProbe(string _Text)
        {
            try
            {
                // Names containing "IP:" are rejected before any socket or thread is created, so a
                // failed call leaves the previous uc and thrSen unchanged.
                if (_Text.Contains("IP:"))
                {
                    throw new Exception("设备名称不能包含【IP:】");
                }
                
                uc = new UdpClient();
                uc.EnableBroadcast = true;
                // The flag is set back to true so that a probe restarted after StopProbe loops
                // again; each call replaces uc and thrSen with new instances.
                IsUdpSenStart = true;
                thrSen = new Thread(StartSenProbePacket);
                thrSen.IsBackground = true;
                // The device text is passed as the thread argument and is used only while Mess is
                // null or empty.
                thrSen.Start(_Text);
            }
            catch(Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// 终止探测
        /// </summary>
        public static bool StopProbe()
        {
            try
            {
                // Clearing the flag first lets the send loop end at its next check, even when the
                // thread is in neither state that triggers Abort.
                IsUdpSenStart = false;

                if(thrSen != null)
                {
                    if (thrSen.ThreadState == ThreadState.Running)
                    {
                        thrSen.Abort();
                    }
                    else if (thrSen.ThreadState == ThreadState.WaitSleepJoin)
                    {
                        thrSen.Abort();
                    }

                    // This condition is true whenever the thread is not Running, so a stopped,
                    // aborted or sleeping thread all report success.
                    if (thrSen.ThreadState != ThreadState.Running || thrSen.ThreadState == ThreadState.Stopped)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return true;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private static void StartSenProbePacket(object _Text)
        {
            Retry:
            try
            {
                // The flag is re-read on every pass, so a retry after a failure sends nothing once
                // StopProbe has cleared it.
                while (IsUdpSenStart)
                {
                    // Mess is read on every iteration, so setting it while the probe runs changes
                    // the next packet within about a second.
                    if (Mess == null || Mess == "" )
                    {
                        packet = System.Text.Encoding.UTF8.GetBytes(_Text.ToString());
                    }
                    else
                    {
                        packet = System.Text.Encoding.UTF8.GetBytes(Mess);
                    }
                    // Each packet goes to the limited broadcast address on UDP port 10800, once
                    // per second.
                    uc.Send(packet, packet.Length, new IPEndPoint(IPAddress.Broadcast, 10800));
                    Thread.Sleep(1000);
                }
            }
            catch (Exception)
            {
                Thread.Sleep(1000);
                // Any send failure waits one second and re-enters the loop, so sending resumes
                // without a caller.
                goto Retry;
            }
        }
    }
}
