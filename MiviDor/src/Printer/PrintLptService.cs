/*
 * Sends receipt text, cash-drawer pulses and raster images to a printer opened as a device file
 * through kernel32 CreateFile and WriteFile, and hands text to PrintNetService when no port was
 * detected. The constructors probe the port with ValidateLpt, which sets _isLptExist. PrintLine
 * and PrintBigLine read that flag: with a port they queue ESC/POS byte arrays in printQueue, and
 * without one they pass the text to a new PrintNetService. PrintByLpt opens the port for each call
 * and writes GB2312 text. It draws an embedded <yn_qr> section as a bitmap through PrintPicThread
 * on the same handle, then closes the handle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;


namespace MiviDor.Printer
{
    public class PrintLptService
    {
        /// <summary>
        /// Static, so it is shared by every instance; PrintLine picks its ESC ! byte and its
        /// fallback point size from this field.
        /// </summary>
        public static bool boldFont = false;

        /// <summary>
        /// Written only by the ValidateLpt overloads; it decides whether the line methods queue raw
        /// bytes or fall back to PrintNetService.
        /// </summary>
        private bool _isLptExist;

        /// <summary>
        /// Win32 creation disposition: CreateFile fails with -1 instead of creating a file when the
        /// named device does not exist.
        /// </summary>
        private const int OPEN_EXISTING = 3;

        /// <summary>
        /// Probes the default port name held in prnPort.
        /// </summary>
        public PrintLptService()
        {
            ValidateLpt();
        }

        /// <summary>
        /// A null or empty name keeps the default port and skips the probe, so _isLptExist stays
        /// false until ValidateLpt is called.
        /// </summary>
        public PrintLptService(string lptPort)
        {
            if (!string.IsNullOrEmpty(lptPort))
            {
                prnPort = lptPort;
                ValidateLpt();
            }
        }

        // 硬件文件缓冲结构
        private struct OVERLAPPED
        {
            private int Internal;
            private int InternalHigh;
            private int Offset;
            private int OffSetHigh;
            private int hEvent;
        }


        /// <summary>
        /// 创建句柄
        /// </summary>
        /// <param name="lpFileName">Lpt端口</param>
        /// <param name="dwDesiredAccess"></param>
        /// <param name="dwShareMode"></param>
        /// <param name="lpSecurityAttributes">设为NULL</param>
        /// <param name="dwCreationDisposition">设为OPENEXISTING</param>
        /// <param name="dwFlagsAndAttributes">FILEATTRIBUTE_NORMAL</param>
        /// <param name="hTemplateFile">设为NULL</param>
        /// <returns></returns>
        [DllImport("kernel32.dll")]
        public static extern int CreateFile(string lpFileName, uint dwDesiredAccess, int dwShareMode, int lpSecurityAttributes, int dwCreationDisposition, int dwFlagsAndAttributes, int hTemplateFile);

        /// <summary>
        /// 以同步方式打开将要打印的端口文件
        /// </summary>
        /// <param name="hFile">句柄变量</param>
        /// <param name="lpBuffer">将要打印到端口的数据的缓冲区地址(打印的内容)</param>
        /// <param name="nNumberOfBytesToWrite">将要打印到端口的数据的字节数(打印内容的大小)</param>
        /// <param name="lpNumberOfBytesWritten">输出，实际字节数(设为Long类型的变量)</param>
        /// <param name="lpOverlapped">一个在记录ASIC发送和接收过程中的数据缓冲情况的全局结构的地址(设为NULL)</param>
        /// <returns>bool</returns>
        [DllImport("kernel32.dll")]
        private static extern bool WriteFile(int hFile, byte[] lpBuffer, int nNumberOfBytesToWrite, ref int lpNumberOfBytesWritten, ref OVERLAPPED lpOverlapped);

        /// <summary>
        /// 关闭句柄(释放资源)
        /// </summary>
        /// <param name="hObject">要关闭的文件句柄</param>
        /// <returns>bool</returns>
        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(int hObject);

        /// <summary>
        /// Win API, retrieves the calling thread's last-error code value.
        /// </summary> 
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        internal static extern int GetLastError();

        /// <summary>
        /// Holds the last text given to PrintBigLine; PrintLine clears it in port mode.
        /// </summary>
        private string printBigString = "";
        /// <summary>
        /// ESC/POS command and text byte arrays, appended in call order by PrintLine and
        /// PrintBigLine.
        /// </summary>
        private Queue<byte[]> printQueue = new Queue<byte[]>();
        /// <summary>
        /// Device name passed to CreateFile by every method except ValidateLpt(string).
        /// </summary>
        private string prnPort = "LPT1";

        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="text">打印的字符串信息</param>
        /// <returns>bool</returns>
        public bool PrintByLpt(string text)
        {
            // 0x40000000 is GENERIC_WRITE, and a share mode of 0 asks for exclusive access to the
            // port.
            int iHandle = CreateFile(prnPort, 0x40000000, 0, 0, OPEN_EXISTING, 0, 0);

            // -1 is INVALID_HANDLE_VALUE, meaning the port could not be opened; nothing is
            // written.
            if (iHandle == -1)
            {
                return false;
            }

            // One zeroed OVERLAPPED and one byte counter are reused by every WriteFile in this
            // call; the handle is opened without overlapped flags, so each write is synchronous.
            OVERLAPPED overlapped = new OVERLAPPED();
            int fBytes = 0;

            // Starts true and is ANDed with each write result, so a single failed write makes the
            // method return false.
            bool bResult = true;
            try
            {
                // Only the first <yn_qr>…</yn_qr> pair is handled; a closing tag missing or placed
                // before the opening one gives Substring a negative length, which throws out of this
                // method after the handle is closed.
                if (text.Contains("<yn_qr>"))
                {
                    //截取字符串
                    string qrCode = text.Substring(text.IndexOf("<yn_qr>", StringComparison.Ordinal) + 7, text.IndexOf("</yn_qr>", StringComparison.Ordinal) - text.IndexOf("<yn_qr>", StringComparison.Ordinal) - 7);
                    // Worked example: for "Hi<yn_qr>abc</yn_qr>Bye", the +7 skips the
                    // seven-character opening tag, so the QR payload is "abc" and "Hi" is written
                    // here before the image.
                    byte[] bStart = Encoding.GetEncoding("GB2312").GetBytes(text.Substring(0, text.IndexOf("<yn_qr>", StringComparison.Ordinal)));
                    bResult &= WriteFile(iHandle, bStart, bStart.Length, ref fBytes, ref overlapped);
                    // The bitmap is sent through PrintPicThread with this handle, so it writes
                    // inside the same open session and does not open or close its own.
                    Bitmap bmpQr = new QRHandler().qrEncode(qrCode);
                    //处理二维码
                    PrintPicThread(bmpQr, iHandle);
                    // The +8 skips the eight-character closing tag; in the example this writes
                    // "Bye" followed by three line breaks after the image.
                    byte[] bEnd = Encoding.GetEncoding("GB2312").GetBytes(text.Substring(text.IndexOf("</yn_qr>", StringComparison.Ordinal) + 8, text.Length - text.IndexOf("</yn_qr>", StringComparison.Ordinal) - 8) + "\r\n \r\n \r\n");
                    bResult &= WriteFile(iHandle, bEnd, bEnd.Length, ref fBytes, ref overlapped);
                }
                else
                {
                    // Without a tag, the whole string is written in one GB2312 write.
                    byte[] bytes = Encoding.GetEncoding("GB2312").GetBytes(text);
                    bResult &= WriteFile(iHandle, bytes, bytes.Length, ref fBytes, ref overlapped);
                }
            }
            finally
            {
                // Runs even when a Substring call throws, so the port is released on every path
                // after a successful open.
                CloseHandle(iHandle);
            }

            // Returns true only when every WriteFile call reported success.
            return bResult;
        }

        /// <summary>
        /// 开钱箱
        /// </summary>
        public bool OpenCashBox()
        {
            try
            {
                int iHandle = CreateFile(prnPort, 0x40000000, 0, 0, OPEN_EXISTING, 0, 0);
                // SafeFileHandle does not own the handle, so iHandle is closed once by the
                // CloseHandle call below.
                var safeHandle = new SafeFileHandle(new IntPtr(iHandle), false);
                if (iHandle == -1)
                {
                    return false;
                }
                // Wraps the raw port handle so that StreamWriter can encode and write the command
                // characters.
                var fs = new FileStream(safeHandle, FileAccess.ReadWrite);
                var sw = new StreamWriter(fs, Encoding.Default);
                // ESC p followed by three arguments is the ESC/POS drawer-kick command; the last
                // three values are its pin and pulse-timing arguments.
                var pp = new[]
                {
                    Convert.ToChar(27),
                    'p',
                    Convert.ToChar(0),
                    Convert.ToChar(60),
                    Convert.ToChar(0XFF)
                };
                // WriteLine adds a newline after the five command characters.
                sw.WriteLine(pp);
                sw.Close();
                safeHandle.Close();
                CloseHandle(iHandle);
                return true;
            }
            catch (Exception)
            {
                // Any failure while opening or writing reports false instead of throwing.
                return false;
            }
        }

        /// <summary>
        /// 验证端口打印是否存在
        /// </summary>
        public bool ValidateLpt()
        {
            try
            {
                // Opens and closes the port at once; the result only tells whether CreateFile
                // returned a handle.
                int iHandle = CreateFile(prnPort, 0x40000000, 0, 0, OPEN_EXISTING, 0, 0);
                CloseHandle(iHandle);
                _isLptExist = (iHandle != -1);
                return _isLptExist;
            }
            catch (Exception)
            {
                return false;
            }  
        }

        /// <summary>
        /// 验证端口打印是否存在
        /// </summary>
        public string ValidateLpt(string lptName)
        {
            try
            {
                // Probes the given name and leaves prnPort unchanged.
                int iHandle = CreateFile(lptName, 0x40000000, 0, 0, OPEN_EXISTING, 0, 0);
                int errorCode = GetLastError();
                // Any nonzero last-error code counts as a failure and is returned in the message,
                // even when a handle was obtained.
                if (errorCode != 0)
                {
                    if (iHandle != -1)
                        CloseHandle(iHandle);
                    return "验证LPT失败，错误号" + errorCode;
                }

                CloseHandle(iHandle);
                // _isLptExist is updated only on this path; the failure path leaves the earlier
                // value in place.
                _isLptExist = (iHandle != -1);
                return "成功";
            }
            catch (Exception ex)
            {
                return "发生异常：" + ex.Message;
            }
        }

        /// <summary>
        /// With a port, only remembers the text. Without one, it doubles each "..", so "A..B"
        /// becomes "A....B", and sends it to PrintNetService at size 14 bold.
        /// </summary>
        public void PrintBigLine(string context)
        {
            try
            {
                var nService = new PrintNetService();
                if (_isLptExist)
                {
                    printBigString = context;
                }
                else
                {
                    printBigString = context.Replace("..", "....");
                    nService.Print(printBigString, 14, true);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so callers never see a failure from this
                // method.
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
            }
        }


        /// <summary>
        /// 打印大写字符
        /// </summary>
        /// <param name="context">大写字符</param>
        /// <param name="boldFont">是否加粗 </param>
        public string PrintBigLine(string context, bool boldFont)
        {
            string printText = "";
            try
            {
                printBigString = context;
                if (_isLptExist)
                {
                    // ESC ! with a mode byte: the third byte is 56 when boldFont is set and 48
                    // otherwise.
                    byte[] printByte = new byte[3];
                    printByte[0] = Convert.ToByte(27);
                    printByte[1] = Convert.ToByte(33);
                    if (boldFont)
                    {
                        printByte[2] = Convert.ToByte(8 + 48);
                    }
                    else
                    {
                        printByte[2] = Convert.ToByte(0 + 48);
                    }
                    printQueue.Enqueue(printByte);
                    // printText records what was queued: the command bytes decoded with
                    // Encoding.Default, then the raw text. It is returned so the caller gets the
                    // same stream as a string.
                    printText += Encoding.Default.GetString(printByte);
                    byte[] bytesend = Encoding.GetEncoding("GB2312").GetBytes(context);
                    printQueue.Enqueue(bytesend);
                    printText += context;
                }
                else
                {
                    // Fallback when no port exists: bold text goes out at size 14 and plain text
                    // at size 8, both with ".." doubled.
                    var nService = new PrintNetService();
                    printText += context;
                    if (boldFont)
                    {
                        context = context.Replace("..", "....");
                        nService.Print(context, 14, true);
                    }
                    else
                    {
                        context = context.Replace("..", "....");
                        nService.Print(context, 8, false);
                    }
                }
            }
            catch (Exception ex)
            {
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
            }

            return printText;
        }

        /// <summary>
        /// 打印小标题
        /// </summary>
        /// <param name="context">内容</param>
        /// <param name="boldFlg"></param>
        public string PrintLine(string context, bool boldFlg)
        {
            // Stays empty if an exception is caught before the first append.
            string printText = "";
            try
            {
                // The mode byte follows the static boldFont field, not the boldFlg argument.
                if (_isLptExist)
                {
                    byte[] printByte = new byte[3];
                    printByte[0] = Convert.ToByte(27);
                    printByte[1] = Convert.ToByte(33);
                    if (boldFont)
                    {
                        printByte[2] = Convert.ToByte(8 + 48);
                    }
                    else
                    {
                        printByte[2] = Convert.ToByte(0 + 48);
                    }
                    printQueue.Enqueue(printByte);
                    printText += Encoding.Default.GetString(printByte);

                    // ESC @ is the ESC/POS printer-initialize command, queued after the mode
                    // command and before the text.
                    byte[] reset = new byte[2];
                    reset[0] = Convert.ToByte(27);
                    reset[1] = Convert.ToByte('@');
                    printQueue.Enqueue(reset);
                    printText += Encoding.Default.GetString(reset);
                    byte[] bytesend = Encoding.GetEncoding("GB2312").GetBytes(context);
                    printQueue.Enqueue(bytesend);
                    printText += context;
                    // Port mode clears the text last remembered by PrintBigLine.
                    printBigString = "";
                }
                else
                {
                    // Fallback as in PrintBigLine, with the size and weight taken from the static
                    // boldFont.
                    var nService = new PrintNetService();
                    printText += context;
                    if (boldFont)
                    {
                        context = context.Replace("..", "....");
                        nService.Print(context, 14, true);
                    }
                    else
                    {
                        context = context.Replace("..", "....");
                        nService.Print(context, 8, false);
                    }
                }
            }
            catch (Exception ex)
            {
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
            }

            return printText;
        }

        /// <summary>
        /// Writes raw bytes synchronously. The WriteFile result is only logged, and a -1 handle is
        /// skipped without any log.
        /// </summary>
        private void ExcuteCommand(int iHandle, byte[] mybyte)
        {
            if (iHandle != -1)
            {
                OVERLAPPED overlapped = new OVERLAPPED();
                int fBytes = 0;
                bool bResult = WriteFile(iHandle, mybyte, mybyte.Length, ref fBytes, ref overlapped);
                if (bResult)
                    SysLogsManager.Instance.AddLogs(string.Format("命令执行成功"));
                else
                    SysLogsManager.Instance.AddLogs(string.Format("命令执行失败"));
            }
        }

        /// <summary>
        /// Null or empty commands are ignored; other strings are encoded with Encoding.Default
        /// before being written.
        /// </summary>
        private void ExcuteCommand(int iHandle, string command)
        {
            if (iHandle != -1 && !string.IsNullOrEmpty(command))
            {
                byte[] mybyte = Encoding.Default.GetBytes(command);
                ExcuteCommand(iHandle, mybyte);
            }
        }

        public void PrintPic(Bitmap bmp)
        {
        }

        /// <summary>
        /// obj must be a Bitmap, or the cast throws. When no handle is passed, the method opens the
        /// port itself and closes it at the end.
        /// </summary>
        public void PrintPicThread(object obj, int iHandle = -1)
        {
            Bitmap bmp = (Bitmap)obj;

            bool bNewHandle = false;
            if (iHandle == -1)
            {
                bNewHandle = true;
                iHandle = CreateFile(prnPort, 0x40000000, 0, 0, OPEN_EXISTING, 0, 0);
            }
            // ESC 3 n sets the line spacing, here to 0, so consecutive 24-dot bands are printed
            // without gaps.
            byte[] ESC_A = new byte[] { 27, 51, 0 };//单倍行宽
            ExcuteCommand(iHandle, ESC_A);

            byte[] mybyte = new byte[3];
            mybyte[0] = 0x00;
            mybyte[1] = 0x00;
            mybyte[2] = 0x00;
            Color pixelColor;

            // ESC * m nL nH header; mode 33 selects 24-dot double-density, and nL/nH give the
            // width in dots, low byte first. A width of 300 gives nL=44 and nH=1, since 300 = 256
            // + 44.
            byte[] bHead = new byte[] { (byte)27, (byte)42, (byte)0, (byte)0, (byte)0 };
            bHead[2] = (byte)33;// 缩放参数 33 倍高倍宽      
            bHead[3] = (byte)(bmp.Width % 256);
            bHead[4] = (byte)(bmp.Width / 256);

            //小票打印机的点与pixel点成像素放大比例打印
            for (int j = 0; j < bmp.Height / 24 + 1; j++)
            {
                // Each band of 24 pixel rows gets its own header. The band count is Height/24+1,
                // so a height of 50 gives three bands, and rows past 49 are skipped by the bounds
                // check below.
                ExcuteCommand(iHandle, bHead);
                for (int i = 0; i < bmp.Width; i++)
                {
                    for (int m = 0; m < 24; m++)
                    {
                        if ((j * 24 + m) < bmp.Height)
                        {
                            // A pixel counts as black when its red channel is 0; all other pixels
                            // leave their dot unset.
                            pixelColor = bmp.GetPixel(i, j * 24 + m);
                            if (pixelColor.R == 0)
                            {
                                // Row m sets one bit in byte m/8, most significant bit at the top.
                                // For example, m=10 sets mask 128>>2=32 in byte 1, so each column
                                // is sent as three bytes holding 24 dots.
                                mybyte[m / 8] += (byte)(128 >> (m % 8));
                            }
                        }
                    }

                    ExcuteCommand(iHandle, mybyte);
                    // Cleared after each column, because the bits are accumulated with +=.
                    mybyte[0] = 0x00;
                    mybyte[1] = 0x00;
                    mybyte[2] = 0x00;
                }
                // A line feed after each band moves the paper down by one band.
                byte[] wPrintB = new byte[] { 10 };
                ExcuteCommand(iHandle, wPrintB);
            }


            // Two extra line feeds follow the finished image.
            byte[] lfPrint = new byte[] { 10, 10 };
            ExcuteCommand(iHandle, lfPrint);

            // Only a handle that this method opened itself is closed; a caller's handle stays
            // open.
            if (bNewHandle)
                CloseHandle(iHandle);
        }

        public void cutPaper()
        {
        }

        /// <summary>
        /// Serializes the queue of a newly built PrintNetService through GetPrintData.
        /// </summary>
        public string getDriverPrintData()
        {
            var printService = new PrintNetService();
            return printService.GetPrintData();
        }

    }
}
