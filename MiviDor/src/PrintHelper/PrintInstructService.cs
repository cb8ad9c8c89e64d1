/*
 * Turns print jobs into one byte stream of printer commands and sends it over TCP to a printer
 * given by IP address. PrintTask and PrintTest are the entry points. GetPrintTaskBytes walks the
 * job text line by line, strips inline tags such as <s:n>, <c>, <b> and <|>, and queues the
 * matching command arrays from the static tables. GetTableStr lays out column rows, and BmpToByte
 * renders QR images to raster bytes. ListToBytes joins the queued arrays, and Send writes the
 * result while holding the shared objLock, so Send calls never overlap within the process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.Print;
using LorveZo.SqlServiceHelper;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Common;
using LorveZo.Tool.TraceManager;

namespace MiviDor.PrintHelper
{
    /// <summary>
    /// All members are static; the only shared state is objLock and the command tables, so no
    /// instance is needed.
    /// </summary>
    public class PrintInstructService
    {
        /// <summary>
        /// Send holds this for the whole parse, connect, write and close sequence, so a second job
        /// waits until the first socket is closed.
        /// </summary>
        public static readonly object objLock = new object();//捕获错误的使用并发的状态

        #region 指令集

        /// <summary>
        /// 换行 LF 
        /// </summary>
        private static byte[] MsgCut = new byte[] { 0x0A, 0x0A, 0x0A, 0x0A, 0x0A, 0x1D, 0x56, 0x00 };//切纸指令
        private static byte[] MsgCut1 = new byte[] { 0x10, 0x04, 0x04 };
        const byte LF = 0x0A;//换行符
        const byte GS = 0x1D;

        /// <summary>
        /// Font_Small and Font_Big are the only size commands the job builders emit.
        /// GetPrintTaskBytes picks Font_Big for &lt;s:&gt; sizes of 14 or more, and PrintTest picks
        /// it for the first line only.
        /// </summary>
        private static byte[] Font_Small = new byte[] { 0x1D, 0x21, 0x00 };// 0 调整为标准大小 1
        private static byte[] Font_Big = new byte[] { 0x1D, 0x21, 0x11 };// 0 字体大小 1
        private static byte[] Font_Width = new byte[] { 0x1D, 0x21, 0x10 };// 0 调整为标准大小 1
        private static byte[] Font_Height = new byte[] { 0x1D, 0x21, 0x01 };// 0 调整为标准大小 1

        private static byte[] Bold = new byte[] { 0x1b, 0x45, 0x01 };//加粗
        private static byte[] UnBold = new byte[] { 0x1b, 0x45, 0x00 };//取消加粗

        /// <summary>
        /// Chosen per line from the &lt;c&gt;, &lt;l&gt; and &lt;r&gt; tags, defaulting to Left; QR
        /// lines always get Center.
        /// </summary>
        private static byte[] Center = new byte[] { 0x1b, 0x61, 0x01 };//剧中
        private static byte[] Left = new byte[] { 0x1b, 0x61, 0x00 };//剧左
        private static byte[] Right = new byte[] { 0x1b, 0x61, 0x02 };//剧右

        /// <summary>
        /// Queued near the start of both PrintTest and PrintTask jobs, before any text.
        /// </summary>
        private static byte[] Density = new byte[] { 0X1B, 0X4D, 0X00 };//普通浓度
        private static byte[] ZDensity = new byte[] { 0X1B, 0X4D, 0X01 };//重浓度

        /// <summary>
        /// Sent first in every PrintTask job, ahead of the width command; PrintTest does not
        /// include it.
        /// </summary>
        private static byte[] Buzzer = new byte[] { 0x1b, 0x42, 0x02, 0x05 };//开启蜂鸣器

        private static byte[] Paper = new byte[] { 0x10, 0x04, 0x04 };//走纸

        /// <summary>
        /// One of these two follows Buzzer, chosen by task.Width == 58; any other width, including
        /// 0, gets PrintWidth80.
        /// </summary>
        private static byte[] PrintWidth58 = new byte[] { 0x1d, 0x57, 0x8c, 1 };//设置打印宽度
        private static byte[] PrintWidth80 = new byte[] { 0x1d, 0x57, 0x4c, 2 };//设置打印宽度

        /// <summary>
        /// Entry [0] is used for FontSize below 14 and entry [1] for 14 or more. GetTableStr
        /// compares these against CalculateLength counts, so they are measured in single columns,
        /// where a character from 913 to 65509 takes two.
        /// </summary>
        private static int[] LineBytes58 = new int[] { 31, 16 };//58打印机 正常、大字体 行容量
        private static int[] LineBytes80 = new int[] { 47, 24 };//80打印机 正常、大字体 行容量

        #endregion

        #region 发送指令
        /// <summary>
        /// 打印测试
        /// </summary>
        /// <param name="content"></param>
        /// <param name="ip"></param>
        /// <returns></returns>
        public static bool PrintTest(string content, string ip)
        {
            // Returns Send's result, so false means nothing was sent or the socket failed. Content
            // with no non-empty lines still sends Density and MsgCut, while a null content throws
            // before anything is sent.
            bool msg = false;
            // Splits only on Environment.NewLine, and blank lines are dropped rather than printed
            // as empty lines.
            string[] contents = content.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            List<byte[]> byteList = new List<byte[]>();
            byteList.Add(Density);
            // i only marks the first line: once it is bumped to 2, every later line gets
            // Font_Small.
            int i = 1;
            foreach (var c in contents)
            {
                if (i == 1)
                {
                    byteList.Add(Font_Big);//首行加宽 60mm
                    i++;
                }
                else
                {
                    byteList.Add(Font_Small);
                }

                byteList.Add(Left);
                // Text is encoded as GB2312, so characters outside that code page go through the
                // encoder's replacement fallback.
                byteList.Add(Encoding.GetEncoding("GB2312").GetBytes(c));//默认不加粗
                byteList.Add(NextLine(1));
            }
            byteList.Add(MsgCut);
            msg = Send(ListToBytes(byteList), ip);
            return msg;
        }
        
        /// <summary>
        /// 发送打印任务
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        public static bool PrintTask(PrintTask task)
        {
            try
            {
                // GetPrintTaskBytes returns null when building fails, and Send then returns false
                // without opening a socket. task.Times is how many times the same bytes are
                // written.
                return Send(PrintInstructService.GetPrintTaskBytes(task), task.Ip, task.Times);
            }
            catch (Exception ex)
            {
                string errorstr = ex.Message;
                if (string.IsNullOrEmpty(errorstr))
                {
                    errorstr = "打印失败";
                }

                // Logs the task's ToString, the message and the stack trace, then falls through to
                // return false.
                SysLogsManager.Instance.AddLogs(String.Format("打印任务ID：{0},异常:{1}{2}", task.ToString(), ex.Message, ex.StackTrace));
            }
            return false;
        }

        /// <summary>
        /// 换行
        /// </summary>
        /// <param name="lineNum"></param>
        /// <returns></returns>
        private static byte[] NextLine(int lineNum)
        {
            // Produces lineNum LF bytes. A lineNum of 0 yields an empty array, and a negative
            // value throws on the allocation.
            byte[] bytes = new byte[lineNum];
            for (int i = 0; i < lineNum; i++)
            {
                bytes[i] = LF;
            }
            return bytes;
        }

        #endregion


        /// <summary>
        /// ipPort is passed whole to IPAddress.Parse, and the port is always 9100. Returns true
        /// only when the connection was made and every write completed; any exception yields false.
        /// </summary>
        private static bool Send(byte[] content, string ipPort, int times = 1)
        {
            bool msg = false;
            lock (objLock)//锁定连接Socket执行体
            {
                // Checked inside the lock, so a null job still waits for any running job before
                // returning false.
                if (content == null)
                {
                    return false;
                }

                Socket clientSocket = null;
                try
                {
                    IPAddress ip = IPAddress.Parse(ipPort);

                    clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                    // The body sets msg after the first Connect that returns, so the loop ends
                    // after one pass. A Connect that throws leaves through the catch below.
                    for (int i = 0; msg == false && i < 2; i++)
                    {
                        clientSocket.Connect(ip, 9100);
                        msg = true;
                    }

                    if (msg)
                    {
                        // Each copy is written whole and followed by a 100 ms pause. A times value
                        // of 0 or less writes nothing yet still returns true.
                        for (int j = 0; j < times; j++)
                        {
                            clientSocket.Send(content);
                            System.Threading.Thread.Sleep(100);
                        }
                        // The socket is shut down and closed before the lock is released, so the
                        // next job opens its own connection.
                        clientSocket.Shutdown(SocketShutdown.Both);
                        clientSocket.Close();
                    }
                }
                catch (Exception ex)
                {
                    // Parse, connect and send errors all land here. The socket is shut down only
                    // if it is still connected.
                    SysLogsManager.Instance.AddError(ex, "指令打印，Socket连接错误", "");

                    if (clientSocket != null && clientSocket.Connected)
                    {
                        clientSocket.Shutdown(SocketShutdown.Both);
                        clientSocket.Close();
                    }
                    return false;
                }
            }
            return msg;
        }

        /// <summary>
        /// Builds the full byte stream for one task, or returns null if anything throws, including
        /// a null Content or a non-numeric &lt;s:&gt; size. Side effects come first: the QR line is
        /// appended to task.Content itself, so calling this twice on one task adds it twice. The
        /// order goods are also recorded before any bytes are built.
        /// </summary>
        private static byte[] GetPrintTaskBytes(PrintTask task)
        {
            try//防止数据为空
            {
                if (task.IsPrintCode)//如果需要打印二维码
                {
                    // The loop below sends the appended <qr>…</qr> line to BuildQrCode instead of
                    // printing it as text; for Id 42 the payload is <printtask:id>42.
                    task.Content = task.Content + "\r\n<qr><printtask:id>" + task.Id.ToString() + "</qr>\r\n";
                }
                // Order goods are recorded only for a saved task (Id above 0) that has at least
                // one OrderGoodsIds entry. This happens even if the later formatting throws.
                if (task.Id > 0)
                {
                    if (task.OrderGoodsIds != null && task.OrderGoodsIds.Any())
                    {
                        OrderService.AddPrintOrderGoods(task);
                    }
                }

                bool Is58mm = false;//默认80mm

                string[] textCnt = task.Content.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                List<byte[]> byteList = new List<byte[]>();
                // Prefix order is Buzzer, then the width command, then Density, followed by the
                // per-line commands and finally MsgCut.
                byteList.Add(Buzzer);
                if (task.Width == 58)
                {
                    Is58mm = true;
                    byteList.Add(PrintWidth58);
                }
                else
                {
                    byteList.Add(PrintWidth80);
                }
                byteList.Add(Density);
                foreach (var text in textCnt)
                {
                    // Lines that are only whitespace produce no bytes at all, not even a line
                    // feed.
                    if (!string.IsNullOrWhiteSpace(text))
                    {
                        // Defaults for an untagged line are size 8 (below the 14 threshold, so
                        // Font_Small), left alignment and no bold.
                        string FontName = "宋体";
                        int FontSize = 8;
                        PrintFontEnum FontStyle = PrintFontEnum.Normal;
                        string strAlign = text;

                        // A line containing <qr> anywhere takes the QR branch. The other tags on
                        // that line are ignored, except <c>, which is stripped.
                        int otherFontIndex = strAlign.IndexOf("<qr>");
                        PrintAlignEnum align = PrintAlignEnum.Left;

                        if (otherFontIndex < 0)
                        {
                            //字体大小   <s:14></s>
                            otherFontIndex = strAlign.IndexOf("<s:");
                            if (otherFontIndex >= 0)
                            {
                                string strFont = strAlign.Substring(otherFontIndex);
                                if (strFont.IndexOf('>') > 0)
                                {
                                    // Takes the text between "<s:" and the first '>' after it. For
                                    // "<s:14>Total</s>" the slice is "<s:14", Split(':')[1] gives
                                    // "14", and FontSize becomes 14. A non-numeric size makes
                                    // int.Parse throw, and the whole task returns null.
                                    FontSize = int.Parse(strFont.Substring(0, strFont.IndexOf('>')).Split(':')[1]);
                                    // The tag is removed by rebuilding it from the parsed number,
                                    // so a padded form such as <s:014> parses as 14 but stays in
                                    // the text.
                                    strAlign = strAlign.Replace("<s:" + FontSize.ToString() + ">", "");
                                }
                                strAlign = strAlign.Replace("</s>", "");
                            }
                            strAlign = strAlign.Replace("</s>", "");

                            //文字对齐 <c></c>
                            if (strAlign.IndexOf("<c>") >= 0)
                            {
                                // Checks run center, then left, then right, and each match
                                // overwrites align. A line holding both <c> and <r> therefore
                                // prints right aligned, with both tag pairs stripped.
                                align = PrintAlignEnum.Center;
                                strAlign = strAlign.Replace("<c>", "").Replace("</c>", "");
                            }
                            //左对齐 <l></l>
                            if (strAlign.IndexOf("<l>") >= 0)
                            {
                                align = PrintAlignEnum.Left;
                                strAlign = strAlign.Replace("<l>", "").Replace("</l>", "");
                            }
                            //右对齐 <r></r>
                            if (strAlign.IndexOf("<r>") >= 0)
                            {
                                align = PrintAlignEnum.Right;
                                strAlign = strAlign.Replace("<r>", "").Replace("</r>", "");
                            }

                            //字体格式<f:宋体></f>
                            otherFontIndex = strAlign.IndexOf("<f:");
                            if (otherFontIndex >= 0)
                            {
                                string strFont = strAlign.Substring(otherFontIndex);
                                if (strFont.IndexOf('>') > 0)
                                {
                                    FontName = strFont.Substring(0, strFont.IndexOf('>')).Split(':')[1];
                                    // Any name other than 宋体 is replaced by 宋体 before the removal
                                    // below. A tag such as <f:黑体> therefore stays in the printed
                                    // text, while </f> is removed.
                                    if (FontName != "宋体")//注意 只能支持宋体
                                    {
                                        FontName = "宋体";
                                    }
                                    strAlign = strAlign.Replace("<f:" + FontName + ">", "");
                                }
                                strAlign = strAlign.Replace("</f>", "");
                            }
                            //粗体
                            if (strAlign.Contains("<b>"))
                            {
                                FontStyle = PrintFontEnum.Bold;
                                strAlign = strAlign.Replace("<b>", "").Replace("</b>", "");
                            }

                            //斜体
                            if (strAlign.Contains("<i>"))
                            {
                                // These three tags are removed from the text and have no printer
                                // command of their own.
                                FontStyle = PrintFontEnum.Normal;
                                strAlign = strAlign.Replace("<i>", "").Replace("</i>", "");
                            }

                            //下划线
                            if (strAlign.Contains("<ul>"))
                            {
                                FontStyle = PrintFontEnum.Normal;
                                strAlign = strAlign.Replace("<ul>", "").Replace("</ul>", "");
                            }

                            //中横线
                            if (strAlign.Contains("<ml>"))
                            {
                                FontStyle = PrintFontEnum.Normal;
                                strAlign = strAlign.Replace("<ml>", "").Replace("</ml>", "");
                            }

                            //对齐方式
                            switch (align)
                            {
                                // Alignment, bold state and size commands are queued again for
                                // every text line, so nothing carries over from the previous line.
                                case PrintAlignEnum.Left:
                                    byteList.Add(Left);
                                    break;
                                case PrintAlignEnum.Right:
                                    byteList.Add(Right);
                                    break;
                                case PrintAlignEnum.Center:
                                    byteList.Add(Center);
                                    break;
                                default:
                                    byteList.Add(Left);
                                    break;
                            }

                            //字体格式
                            switch (FontStyle)
                            {
                                case PrintFontEnum.Normal:
                                    byteList.Add(UnBold);
                                    break;
                                case PrintFontEnum.Bold:
                                    byteList.Add(Bold);
                                    break;
                                case PrintFontEnum.Underline:
                                    byteList.Add(UnBold);
                                    break;
                            }

                            //字体大小
                            if (FontSize >= 14)
                            {
                                // Only two sizes reach the printer: 14 or above selects Font_Big,
                                // and anything below, including the default 8, selects Font_Small.
                                // GetTableStr uses the same threshold to pick its column count.
                                byteList.Add(Font_Big);
                            }
                            else
                            {
                                byteList.Add(Font_Small);
                            }

                            if (strAlign.Contains("<|>"))
                            {
                                // GetTableStr adds the encoded bytes for <|> rows itself.
                                GetTableStr(byteList, strAlign, FontSize, Is58mm);
                            }
                            else
                            {
                                byteList.Add(Encoding.GetEncoding("GB2312").GetBytes(strAlign));
                            }
                        }
                        else
                        {
                            // Any <c> tags are removed because the QR image is always centered
                            // below.
                            string qrstr = strAlign.Replace("<c>", "").Replace("</c>", "");
                            qrstr = qrstr.Substring(qrstr.IndexOf("<qr>") + 4);
                            otherFontIndex = qrstr.IndexOf("</qr>");
                            // An empty <qr></qr> is skipped with continue, so that line gets no LF
                            // either. If </qr> is missing, IndexOf gives -1, Substring throws, and
                            // the whole task returns null.
                            if (otherFontIndex == 0)
                            {
                                continue;
                            }
                            //文字对齐 <c></c>
                            byteList.Add(Center);
                            string qrcstr = qrstr.Substring(0, otherFontIndex);
                            // The bitmap is turned into raster bytes by BmpToByte and disposed
                            // right after, since only the bytes are kept.
                            Bitmap _img = BuildQrCode.BuildQrCodeImage(qrcstr);
                            byteList.Add(BmpToByte(_img));
                            _img.Dispose();
                        }

                        // Every non-blank line, text or QR, ends with one LF.
                        byteList.Add(NextLine(1));
                    }
                }
                byteList.Add(MsgCut);
                return ListToBytes(byteList);
            }
            catch (Exception ex)//防止数据为空
            {
                string errorstr = ex.Message;
                if (string.IsNullOrEmpty(errorstr))
                {
                    errorstr = "打印失败";
                }

                // Only the log entry is written; the caller gets null, which Send turns into
                // false.
                SysLogsManager.Instance.AddLogs(String.Format("打印任务ID：{0},异常:{1}{2}", task.ToString(), ex.Message, ex.StackTrace));
            }
            return null;
        }

        #region 加载列表

        /// <summary>
        /// Lays out one row whose cells are separated by &lt;|&gt;, within the column budget from
        /// LineBytes58 or LineBytes80. A row that fits has its spare columns spread evenly between
        /// cells. A row that is too wide has the overflow cut from the first cell and printed on a
        /// new line. Example on 80 mm at normal size (47 columns): "Rice&lt;|&gt;x2&lt;|&gt;12.00"
        /// measures 4+2+5=11, so 36 spare columns over 2 gaps give 18 spaces per gap.
        /// </summary>
        private static void GetTableStr(List<byte[]> byteList, string text, int fontSize, bool is58mm = false)
        {
            int[] lineBytes = LineBytes80;//默认80mm打印机

            if (is58mm)
            {
                lineBytes = LineBytes58;
            }

            int lineBytesNum = lineBytes[0];

            if (fontSize >= 14)
            {
                lineBytesNum = lineBytes[1];
            }

            // RemoveEmptyEntries means a leading or trailing <|>, or two in a row, create no empty
            // cells. With fewer than two cells the text is printed with the separators removed.
            string[] strArr = text.Split(new string[] { "<|>" }, StringSplitOptions.RemoveEmptyEntries);

            if (strArr.Length < 2)
            {
                text = text.Replace("<|>", "");
                byteList.Add(Encoding.GetEncoding("GB2312").GetBytes(text));
                return;
            }

            // Measured without separators, in the same units as the column budget.
            int strBytesSize = CalculateLength(text.Replace("<|>", ""));

            if (strBytesSize > lineBytesNum)
            {
                int headLen = CalculateLength(strArr[0]);
                int indexBySize = strBytesSize - lineBytesNum;
                // indexBySize is how many columns the row is over. If the first cell is not wider
                // than that, the row is printed unchanged, with one space per separator.
                if (headLen > indexBySize)
                {
                    text = text.Replace("<|>", " ");
                    // Substring returns the tail of the first cell that no longer fits; it is cut
                    // from the joined text and printed after an LF unless it is blank or just a
                    // colon. Example: budget 47, row 50 and first cell 40 give 3 columns over. The
                    // first cell keeps its characters while the running count stays under 37, and
                    // the rest moves down.
                    string substr = Substring(strArr[0], headLen - indexBySize);
                    string head = text.Remove(strArr[0].Length - substr.Length, substr.Length);
                    byteList.Add(Encoding.GetEncoding("GB2312").GetBytes(head));
                    if (!string.IsNullOrEmpty(substr.Trim()) && substr.Trim() != ":")
                    {
                        byteList.Add(NextLine(1));
                        byteList.Add(Encoding.GetEncoding("GB2312").GetBytes(substr));
                    }
                }
                else
                {
                    text = text.Replace("<|>", " ");
                    byteList.Add(Encoding.GetEncoding("GB2312").GetBytes(text));
                }
            }
            else
            {
                int page = lineBytesNum - strBytesSize;
                StringBuilder str = new StringBuilder();
                // Integer division drops spare columns that do not split evenly, so the row may
                // end short of full width. With a single separator, all spare columns go to that
                // gap.
                for (int i = 0; i < page / (strArr.Count() - 1); i++)
                {
                    str.Append(" ");
                }
                text = text.Replace("<|>", str.ToString());
                byteList.Add(Encoding.GetEncoding("GB2312").GetBytes(text));
            }
        }

        #endregion

        #region 辅助方法

        /// <summary>
        /// 计算字符串字节长度
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static int CalculateLength(string str)
        {
            // Counts characters from 913 to 65509 as two columns and 0 to 255 as one; characters
            // from 256 to 912 and above 65509 count as zero. For "合计:12" the total is 2+2+1+1+1 =
            // 7.
            int size = 0;
            char[] charArr = str.ToArray();
            for (int i = 0; i < charArr.Length; i++)
            {
                char c = charArr[i];
                // 单字节加1  
                if (c >= 913 && c <= 65509)
                {
                    size += 2;
                }
                else if (c >= 0x0000 && c <= 0x00FF)
                {
                    size++;
                }
            }

            return size;
        }

        /// <summary>
        /// 穿截取指定长度字符串
        /// </summary>
        /// <param name="str"></param>
        /// <param name="indexByteSize"></param>
        /// <returns></returns>
        private static string Substring(string str, int indexByteSize)
        {
            // Uses the same widths as CalculateLength to count how many leading characters keep
            // the running total below indexByteSize, then returns everything after them. For
            // "ABCDE" and 3, A and B are kept (totals 1 and 2), so "CDE" is returned.
            int size = 0;
            char[] charArr = str.ToArray();
            StringBuilder stb = new StringBuilder();
            for (int i = 0; i < charArr.Length; i++)
            {
                char c = charArr[i];
                // 单字节加1  
                if (c >= 913 && c <= 65509)
                {
                    size += 2;
                }
                else if (c >= 0x0000 && c <= 0x00FF)
                {
                    size++;
                }

                if (size < indexByteSize)
                {
                    stb.Append(charArr[i]);
                }
            }

            return str.Substring(stb.ToString().Length);
        }

        /// <summary>
        /// List<byte[]>数组合成一个byte[]
        /// </summary>
        /// <returns></returns>
        private static byte[] ListToBytes(List<byte[]> bytesList)
        {
            // Concatenates the arrays in list order, and an empty list yields an empty array. A
            // null entry throws in ByteMerger.
            byte[] result = new byte[0];
            foreach (var item in bytesList)
            {
                result = ByteMerger(result, item);
            }
            return result;
        }

        /// <summary>
        /// 合并byte数组
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        private static byte[] ByteMerger(byte[] first, byte[] second)
        {
            byte[] merged = new byte[first.Length + second.Length];
            System.Array.Copy(first, 0, merged, 0, first.Length);
            System.Array.Copy(second, 0, merged, first.Length, second.Length);
            return merged;
        }

        /// <summary>
        /// 返回位图上的某个点的byte
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="bit"></param>
        /// <returns></returns>
        private static byte Px2Byte(int x, int y, Bitmap bit)
        {
            // Coordinates outside the bitmap read as 0, which pads the last byte of a row when the
            // width is not a multiple of 8.
            if (x < 0 || x >= bit.Width) return (byte)0;
            if (y < 0 || y >= bit.Height) return (byte)0;
            byte result;
            Color c = bit.GetPixel(x, y);//Gets the color of the specified pixel.
            int iType = RGB2Gray(c.R, c.G, c.B);
            // Pixels whose gray value is below 128 become 1, and lighter ones become 0.
            if (iType < 128)
            {
                result = 1;
            }
            else
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// 将彩色的r,g,b值转换为黑白
        /// </summary>
        /// <param name="r"></param>
        /// <param name="g"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private static int RGB2Gray(int r, int g, int b)
        {
            // Returns the weighted sum truncated to int. Pure red (255, 0, 0) gives 76, so Px2Byte
            // treats it as dark.
            return (int)(0.299 * r + 0.587 * g + 0.114 * b);
        }

        /// <summary>
        /// 将Image转换为字节流
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        private static byte[] BmpToByte(Bitmap bitmap)
        {
            // Produces an 8-byte header followed by iPixelBytes bytes for each pixel row, with the
            // width rounded up to whole bytes. A 100-pixel-wide image uses 13 bytes per row and 8
            // + 13 × height bytes in total. Width in bytes and height are stored low byte first in
            // header bytes 4 to 7.
            if (bitmap == null) return null;
            List<byte[]> blist = new List<byte[]>();
            int iWidth = bitmap.Width;
            int iPixelBytes = (iWidth + 8 - 1) / 8;
            int iHeight = bitmap.Height;
            byte[] headers = new byte[8 + iPixelBytes * iHeight];

            int iOffset = 0;
            headers[iOffset++] = 0x1D;
            headers[iOffset++] = 0x76;//'v'
            headers[iOffset++] = 0x30; // '0'
            headers[iOffset++] = 0x30; // '0'
            headers[iOffset++] = (byte)(iPixelBytes % 256);
            headers[iOffset++] = (byte)(iPixelBytes / 256);
            headers[iOffset++] = (byte)(iHeight % 256);
            headers[iOffset++] = (byte)(iHeight / 256);

            for (int y = 0; y < iHeight; y++)
            {
                for (int x = 0; x < iPixelBytes; x++)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        byte px2 = Px2Byte(x * 8 + i, y, bitmap);
                        headers[iOffset] += (byte)(headers[iOffset] + px2);
                    }
                    iOffset++;
                }
            }
            blist.Add(headers);
            return ListToBytes(blist);
        }

        /// <summary>
        /// 走纸
        /// </summary>
        /// <returns></returns>
        private static byte[] FeedPaperCutAll()
        {
            byte[] bytes = new byte[4];
            bytes[0] = GS; // <GS>
            bytes[1] = 86; // 'V'
            bytes[2] = 65; // 'A'
            bytes[3] = 0; // \0
            return bytes;
        }
        private static byte[] FeedPaperCut()
        {
            return new byte[] { 29, 86, 102, 00 };
        }

        #endregion
    }
}
