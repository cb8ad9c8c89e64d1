/*
 * Reports a printer's status as a short string. CheckPrinterStaus runs GetPrintQueue on a pool
 * thread and waits at most 30 seconds, returning "未知" if it times out. GetPrintQueue asks WMI for
 * the local Win32_Printer entries and turns the matching printer's WorkOffline flag into a status.
 * GetPrinterStaus instead passes an address to an external status service. MEF also exports
 * CheckPrinterStaus as a Func<string, string> under the contract name "GetPrinterStaus".
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Management;
using System.Threading;
using LorveZo.Tool;
using TraceManager = LorveZo.Tool.TraceManager;
using MiviDor.PrintHelper;

namespace WpfClient.Modules.PrintMgtModule.Model
{
    public class CheckPrinterStatus
    {
        private const string ErrorMsg = ("未知");
        /// <summary>
        /// 检查打印机状态
        /// </summary>
        [Export("GetPrinterStaus", typeof(Func<string, string>))]
        public string CheckPrinterStaus(string printerName)
        {
            // The worker lambda sets this so the waiting thread can abort it after a timeout; it
            // stays null if the worker never started.
            Thread threadToKill = null;
            Func<string, string> getPrintQueueDelegate = (s) =>
            {
                threadToKill = Thread.CurrentThread;
                // A background thread cannot keep the process alive if the WMI query hangs.
                threadToKill.IsBackground = true;
                return GetPrintQueue(s);
            };

            IAsyncResult getPrintQueueResult = getPrintQueueDelegate.BeginInvoke(printerName, null, null);
            // On success, EndInvoke returns the lookup result or rethrows any exception raised
            // inside it.
            if (getPrintQueueResult.AsyncWaitHandle.WaitOne(30000)) // 大概30秒
            {
                return getPrintQueueDelegate.EndInvoke(getPrintQueueResult);
            }
            else
            {
                if (threadToKill != null)
                {
                    threadToKill.Abort();
                }
                return ErrorMsg;
            }
        }

        private string GetPrintQueue(string printerName)
        {
            try
            {
                ManagementObjectSearcher objOSDetails = new ManagementObjectSearcher("SELECT * from Win32_Printer");
                ManagementObjectCollection osDetailsCollection = objOSDetails.Get();
                // Only the first printer whose Name equals printerName is used. WorkOffline true
                // gives "未知" and false gives "正常"; no match falls through to "未知".
                foreach (var workOffline in from ManagementObject printer in osDetailsCollection where printer.Properties["Name"].Value.Equals(printerName) select (bool)printer.Properties["WorkOffline"].Value)
                {
                    return workOffline ? ErrorMsg : "正常";
                }
                return (ErrorMsg);
            }
            catch (Exception ex)
            {
                TraceManager.SysLogsManager.Instance.AddLogs(string.Format("打印机报错：{0}\r\n{1}.\r\n Source: {2}", printerName, ex.Message, ex.Source));
                return ErrorMsg;
            }
        }

        public string GetPrinterStaus(string printIp)
        {
            return PrinterStatusService.GetPrinterStatus(printIp);
        }
    }
}
