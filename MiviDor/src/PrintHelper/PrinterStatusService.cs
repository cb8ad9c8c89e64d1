/*
 * Reports a printer's state as a short text. It pings the IP, then opens a TCP connection on port
 * 9100, sends a three-byte status query and tests bits of the first byte of the reply. Network
 * failures give "未知", and unexpected exceptions give "异常".
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace MiviDor.PrintHelper
{
    public class PrinterStatusService
    {
        private const string ErrorMsg = "未知";

        public static string GetPrinterStatus(string printIp)
        {
            // With no IP, the printer is reported as "正常" without any network check.
            if (string.IsNullOrEmpty(printIp))
            {
                return "正常";
            }
            string message;
            try
            {
                using (Ping ping = new Ping())
                {
                    // Ping waits up to 1000 ms, and no reply or a non-success status gives "未知".
                    PingReply reply = ping.Send(printIp, 1000);
                    if (reply == null || reply.Status != IPStatus.Success)
                    {
                        message = ErrorMsg;
                    }
                    else
                    {
                        // An exception from Ping or IPAddress.Parse reaches the outer catch and
                        // yields "异常". A host name, for example, can be pinged but fails Parse.
                        var printIpObj = IPAddress.Parse(printIp);
                        var printSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                        printSocket.ReceiveTimeout = 1000;
                        try
                        {
                            printSocket.Connect(printIpObj, 9100);
                            message = "正常";
                            //查询打印机纸张状态，以下检查缺纸和异常
                            var byteDatas = new byte[] { 0x10, 0x04, 0x04 };
                            printSocket.Send(byteDatas);
                            var receiveData = new byte[8];
                            // Only the first of up to 8 received bytes is tested. A failed connect
                            // or send, or a receive that times out after 1000 ms, returns "未知".
                            printSocket.Receive(receiveData);
                            // If the first byte is 0x0C, both 0x04 and 0x08 are set, giving "缺纸".
                            // With 0x6C, bits 0x20 and 0x40 are also set, and the later check
                            // replaces the result with "未知".
                            if ((receiveData[0] & 0x04) == 0x04 && (receiveData[0] & 0x08) == 0x08)
                            {
                                message = "缺纸";
                            }
                            if ((receiveData[0] & 0x20) == 0x20 && (receiveData[0] & 0x40) == 0x40)
                            {
                                message = ErrorMsg;
                            }
                        }
                        catch (Exception)
                        {
                            message = ErrorMsg;
                            CloseSocket(printSocket);
                            return message;
                        }
                        finally
                        {
                            printSocket.Close();
                        }
                    }
                }
            }
            catch
            {
                message = "异常";
            }
            return message;
        }

        private static void CloseSocket(Socket soc)
        {
            if (soc != null)
            {
                soc.Close();
            }
        }
    }
}
