/*
 * Wraps the Windows print spooler API (winspool.Drv) so raw bytes can be sent straight to a named
 * printer, bypassing the printer driver's rendering. SendBytesToPrinter is the core: it opens the
 * printer, starts a RAW document and a page, writes the bytes, then ends the page and the document
 * and closes the printer. SendStringToPrinter encodes a string with the system default code page,
 * copies it into unmanaged memory and hands it to SendBytesToPrinter. OpenMoneyBoxByUsb resolves a
 * printer name, falling back to the default printer, and sends a fixed control string in the
 * background.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Reactive.Linq;
using LorveZo.Tool;

namespace MiviDor.Printer
{
    public class MoneyBox
    {
       

        /// <summary>
        /// 会调打印机设备
        /// </summary>
        /// <param name="szPrinter"></param>
        /// <param name="hPrinter"></param>
        /// <param name="pd"></param>
        /// <returns></returns>
        [DllImport("winspool.Drv", EntryPoint = "OpenPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool OpenPrinter(
           [MarshalAs(UnmanagedType.LPStr)] string szPrinter,
           out IntPtr hPrinter,
           IntPtr pd);

        /// <summary>
        /// 结束设备进程
        /// </summary>
        /// <param name="hPrinter"></param>
        /// <returns></returns>
        [DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool ClosePrinter(IntPtr hPrinter);


        /// <summary>
        /// 部署文档
        /// </summary>
        /// <param name="hPrinter"></param>
        /// <param name="level"></param>
        /// <param name="di"></param>
        /// <returns></returns>
        [DllImport("winspool.Drv", EntryPoint = "StartDocPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool StartDocPrinter(IntPtr hPrinter, Int32 level,
           [In, MarshalAs(UnmanagedType.LPStruct)] DOCINFOA di);


        /// <summary>
        /// 结束文档
        /// </summary>
        /// <param name="hPrinter"></param>
        /// <returns></returns>
        [DllImport("winspool.Drv", EntryPoint = "EndDocPrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool EndDocPrinter(IntPtr hPrinter);

        /// <summary>
        /// 开始一页打印
        /// </summary>
        /// <param name="hPrinter"></param>
        /// <returns></returns>
        [DllImport("winspool.Drv", EntryPoint = "StartPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool StartPagePrinter(IntPtr hPrinter);

        /// <summary>
        /// 结束一页打印
        /// </summary>
        /// <param name="hPrinter"></param>
        /// <returns></returns>
        [DllImport("winspool.Drv", EntryPoint = "EndPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool EndPagePrinter(IntPtr hPrinter);



        /// <summary>
        /// 执行打印操作
        /// </summary>
        /// <param name="hPrinter"></param>
        /// <param name="pBytes"></param>
        /// <param name="dwCount"></param>
        /// <param name="dwWritten"></param>
        /// <returns></returns>
        [DllImport("winspool.Drv", EntryPoint = "WritePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, Int32 dwCount, out Int32 dwWritten);


        /// <summary>
        /// Each End/Close call runs only when its matching Open/Start call succeeded, so handles
        /// are released in reverse order of acquisition. The result is true only when WritePrinter
        /// itself reports success.
        /// </summary>
        public static bool SendBytesToPrinter(string szPrinterName, IntPtr pBytes, Int32 dwCount)
        {
            Int32 dwError = 0, dwWritten = 0;
            IntPtr hPrinter = new IntPtr(0);
            DOCINFOA di = new DOCINFOA();
            bool bSuccess = false;

            // "RAW" tells the spooler to pass the bytes to the device unchanged, so printer
            // control sequences reach the hardware as written. The document name and output file
            // stay null.
            di.pDataType = "RAW";

            if (OpenPrinter(szPrinterName, out hPrinter, IntPtr.Zero))
            {
                // Level 1 tells the spooler that di has the DOC_INFO_1 layout that DOCINFOA
                // mirrors.
                if (StartDocPrinter(hPrinter, 1, di))
                {
                    if (StartPagePrinter(hPrinter))
                    {
                        // dwWritten is not compared with dwCount, so a partial write still counts
                        // as success if the call returns true.
                        bSuccess = WritePrinter(hPrinter, pBytes, dwCount, out dwWritten);
                        EndPagePrinter(hPrinter);
                    }
                    EndDocPrinter(hPrinter);
                }
                ClosePrinter(hPrinter);
            }


            if (bSuccess == false)
            {
                // Only meaningful because every import sets SetLastError = true; it reads the
                // error from whichever spooler call failed last.
                dwError = Marshal.GetLastWin32Error();
            }
            return bSuccess;
        }


        /// <summary>
        /// 开始打印
        /// </summary>
        /// <param name="szPrinterName"></param>
        /// <param name="szString"></param>
        /// <returns></returns>
        public static bool SendStringToPrinter(string szPrinterName, string szString)
        {
            IntPtr pBytes;
            Int32 dwCount;
            dwCount = szString.Length;
            // The byte length can differ from the character count under a double-byte code page,
            // so the buffer size and the send length both use the encoded length.
            byte[] szPrintContent = System.Text.Encoding.Default.GetBytes(szString);
            // The unmanaged buffer must stay valid for the whole synchronous send and is freed
            // right after it returns.
            pBytes = Marshal.AllocCoTaskMem(szPrintContent.Length);
            Marshal.Copy(szPrintContent, 0, pBytes, szPrintContent.Length);
            SendBytesToPrinter(szPrinterName, pBytes, szPrintContent.Length);
            Marshal.FreeCoTaskMem(pBytes);
            return true;
        }



        /// <summary>
        /// 会掉打印机设备
        /// </summary>
        public static void OpenMoneyBoxByUsb(string strPrintName)
        {
            Action action = new Action(() =>
            {
                // The assignment changes the captured parameter, so the fallback name is also used
                // by the second check.
                if (string.IsNullOrEmpty(strPrintName))
                {
                    // 如果没有取到打印机名称，使用默认打印机
                    strPrintName = new System.Drawing.Printing.PrintDocument().DefaultPageSettings.PrinterSettings.PrinterName;
                }
                // Still empty here means the machine has no default printer, so nothing is sent.
                if (string.IsNullOrEmpty(strPrintName))
                    // 表示电脑上没有连接打印机
                    return;

                // Sent as a raw byte sequence through the RAW path above rather than as printable
                // text.
                string strContent = "\u001Bp\0dd";
                SendStringToPrinter(strPrintName, strContent);
            });
            // ToAsync from Reactive Extensions runs the action off the calling thread, so the
            // caller does not wait for the spooler.
            action.ToAsync().Invoke();
        }


        /// <summary>
        /// 部署文档的结构体，主要用来配置一些常规功能
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class DOCINFOA
        {
            /// <summary>
            /// Sequential layout and field order must match the native DOC_INFO_1A structure
            /// (document name, output file, data type); reordering them would corrupt the call.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDocName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pOutputFile;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDataType;
        }
    }
}
