/*
 * Prints receipt content either as raw GB2312 bytes over TCP port 9100 or through the Windows
 * print spooler. For spooler printing, text lines and QR codes are held as PrintBean items in
 * _printQueue. Print, PrintQr and both PrintByDriver overloads add to the queue under a lock.
 * PrintThread then calls PrintDoc.Print, and the PrintPage handler drains the whole queue onto one
 * page, stacking the items from the top down. GetPrintData drains the same queue into JSON using
 * the keys that PrintByDriver(string) reads, so its output can be fed back in.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DtoMapDtoModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorveZo.Tool;
using LorveZo.Tool.Config;

namespace MiviDor.Printer
{
    public class PrintNetService
    {
        public string Ziti = "SimHei";

        [DllImport("winspool.drv")]
        public static extern bool SetDefaultPrinter(string Name);
        public static int PageWidth = 190;
        public static int PageHight = 114;
        public PrintDocument PrintDoc = new PrintDocument();
        public PrintPreviewDialog Ppd = new PrintPreviewDialog();

        /// <summary>
        /// 打印页面的图像
        /// </summary>
        public Bitmap PrintBitmap = null;
        private readonly Queue<PrintBean> _printQueue = new Queue<PrintBean>();

        /// <summary>
        /// StandardPrintController prints without the progress dialog that the default controller
        /// shows. The page handler is attached once, for this instance's PrintDoc.
        /// </summary>
        public PrintNetService()
        {
            Ppd.UseAntiAlias = true;
            Ppd.Document = PrintDoc;
            Ppd.Document.PrintController = new StandardPrintController();
            PrintDoc.PrintPage += printDoc_PrintPage;
        }

        #region Socket端口打印

        /// <summary>
        /// Socket端口打印
        /// </summary>
        /// <param name="context">打印内容</param>
        /// <param name="ipPort">IP端口</param>
        /// <returns></returns>
        public bool PrintByNet(string context, string ipPort)
        {
            bool result = false;
            try
            {
                // The argument must be a bare IP address without a port; a parse failure is caught
                // and returns false.
                IPAddress ip = IPAddress.Parse(ipPort);
                Socket skt = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // result turns true only after Connect returns, so the body runs once; a failed
                // Connect throws to the catch and returns false.
                for (int i = 0; (!result && i < 2); result = true)
                {
                    i++;
                    skt.Connect(ip, 9100);
                }
                if (result)
                {
                    byte[] minFontInstruct = new byte[4] { 0X1B, 0X42, 0X02, 0X04 };//设置字符间距和字符行距
                    skt.Send(minFontInstruct);
                    byte[] maxFontInstruct = new byte[3] { 0X1D, 0X21, 0X00 };//打印中文，英文
                    skt.Send(maxFontInstruct);
                    // The text follows the two command sequences on the same connection.
                    byte[] bytes = Encoding.GetEncoding("GB2312").GetBytes(context);
                    skt.Send(bytes);
                    skt.Shutdown(SocketShutdown.Both);
                    skt.Close();
                }
            }
            catch (Exception)
            {
                return false;
            }

            return result;
        }
        #endregion


        #region 驱动打印

        /// <summary>
        /// 驱动打印
        /// </summary>
        /// <param name="pJarray">打印数据的JSON数组</param>
        public bool PrintByDriver(string pJarray)
        {
            // Expects a JSON array of objects with the keys printText, font, jiacuFlag, isQR, x,
            // height and width.
            JArray array = (JArray)JsonConvert.DeserializeObject(pJarray);
            foreach (var printBean in array.Cast<JObject>().Select(jobj => new PrintBean
            {
                PrintText = jobj["printText"].ToString(),
                Font = (int)jobj["font"],
                JiacuFlag = (bool)jobj["jiacuFlag"],
                IsQr = (bool)jobj["isQR"],
                X = (int)jobj["x"],
                Height = (int)jobj["height"],
                Width = (int)jobj["width"]
            }))
            {
                lock (_printQueue) _printQueue.Enqueue(printBean);
            }
            try
            {
                // The pool thread gets null state, so the printer name stays as it is. true means
                // the job was scheduled, not that it printed.
                ThreadPool.QueueUserWorkItem(PrintThread);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 驱动打印
        /// </summary>
        /// <param name="o"></param>
        public void PrintByDriver(object o)
        {
            try
            {
                // Expects a List<TaskDTOViewModel>; a font size of 0 is replaced by 8.
                var DtoList = o as List<TaskDTOViewModel>;
                foreach (var printBean in DtoList.Cast<TaskDTOViewModel>().Select(jobj => new PrintBean
                {
                    PrintText = jobj.Content.ToString(),
                    Font = jobj.Font == 0 ? 8 : jobj.Font,
                    JiacuFlag = jobj.JiacuFlag,
                    IsQr = jobj.IsQR,
                    X = jobj.X,
                    Height = jobj.Height,
                    Width = jobj.Width
                }))
                {
                    lock (_printQueue) _printQueue.Enqueue(printBean);
                }
                try
                {
                    // Prints synchronously on the caller's thread; the first task's PrintType and
                    // Ip choose the printer, and all errors are swallowed.
                    PrintThread(DtoList[0]);
                }
                catch (Exception)
                {
                }
            }
            catch
            {
            }
        }

        #endregion

        #region 驱动打印线程
        private void PrintThread(object obj)
        {
            try
            {
                if (obj != null)
                {
                    var task = obj as TaskDTOViewModel;
                    if (task.PrintType == 3 || task.PrintType == 1)
                    {
                        // An empty Ip skips printing and discards the queued beans.
                        if (task.Ip == "") { lock (_printQueue) _printQueue.Clear(); return; }
                        PrintDoc.PrinterSettings.PrinterName = task.Ip == "127.0.0.1" ? new PrintDocument().PrinterSettings.PrinterName : task.Ip;
                    }
                }
                PrintDoc.Print();
            }
            catch (Exception)
            {
            }

        }
        #endregion

        private void printDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Running vertical position, advanced by each item's height.
            float yPos = 0;
            // The lock is held for the whole page, and every queued item goes onto this one page.
            lock (_printQueue)
            while (_printQueue.Count > 0)
            {
                var printBean = _printQueue.Dequeue();
                if (printBean.IsQr)
                {
                    // A QR item is drawn at X with its own Width and Height, then the cursor moves
                    // down by Height.
                    e.Graphics.DrawImage(new QRHandler().qrEncode(printBean.PrintText), new Rectangle(printBean.X, (int)yPos, printBean.Width, printBean.Height));
                    yPos += printBean.Height;
                }
                else
                {
                    Font printFont;
                    // Bold text starts at x=10 and plain text at x=0; the cursor then moves down
                    // by the measured text height.
                    if (printBean.JiacuFlag)
                    {
                        printFont = new Font("SimHei", printBean.Font, FontStyle.Bold);
                        e.Graphics.DrawString(printBean.PrintText, printFont, Brushes.Black, 10, yPos);
                    }
                    else
                    {
                        printFont = new Font("SimHei", printBean.Font);
                        e.Graphics.DrawString(printBean.PrintText, printFont, Brushes.Black, 0, yPos);
                    }
                    SizeF sizeFValue = e.Graphics.MeasureString(printBean.PrintText, printFont);
                    yPos += sizeFValue.Height;
                }
            }
        }

        /// <summary>
        /// 复制队列的内容
        /// </summary>
        /// <returns></returns>
        public string GetPrintData()
        {
            // Dequeuing empties the queue, so each item is returned only once and is no longer
            // printed by PrintDoc.
            var printJarray = new JArray();

            lock (_printQueue)
            while (_printQueue.Count > 0)
            {
                var printBean = _printQueue.Dequeue();
                var printJo = new JObject
                {
                    {"jiacuFlag", printBean.JiacuFlag},
                    {"printText", printBean.PrintText},
                    {"font", printBean.Font},
                    {"isQR", printBean.IsQr},
                    {"x", printBean.X},
                    {"height", printBean.Height},
                    {"width", printBean.Width}
                };
                printJarray.Add(printJo);
            }

            return JsonConvert.SerializeObject(printJarray);
        }



        /// <summary>
        /// 打印一行文字
        /// </summary>
        /// <param name="printText">打印的文字</param>
        /// <param name="font">字体大小</param>
        /// <param name="jiacuFlag">加粗</param>
        public void Print(string printText, int font, bool jiacuFlag)
        {
            try
            {
                // The printer name is overridden only when _lptPort is set and does not contain
                // "lpt1", compared case-insensitively.
                if (_lptPort != null && !_lptPort.ToLower().Contains("lpt1"))
                {
                    PrintDoc.PrinterSettings.PrinterName = _lptPort;
                }
                // X, Height and Width keep their defaults; the page handler ignores them for text.
                var printBean = new PrintBean
                {
                    PrintText = printText,
                    Font = font,
                    JiacuFlag = jiacuFlag,
                };
                lock (_printQueue) _printQueue.Enqueue(printBean);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 打印二维码
        /// </summary>
        /// <param name="qrText">打印的内容</param>
        /// <param name="height">高度</param>
        /// <param name="width">宽度</param>
        /// <param name="x">x</param>
        public void PrintQr(string qrText, int height = 100, int width = 100, int x = 0)
        {
            try
            {
                if (_lptPort != null && !_lptPort.ToLower().Contains("lpt1"))
                {
                    PrintDoc.PrinterSettings.PrinterName = _lptPort;
                }
                // Font keeps its default; QR items use only the text, the position and the size.
                var printBean = new PrintBean
                {
                    PrintText = qrText,
                    IsQr = true,
                    Height = height,
                    Width = width,
                    X = x
                };
                lock (_printQueue) _printQueue.Enqueue(printBean);
            }
            catch (Exception)
            {
            }
        }

        private string _lptPort = "lpt1";

        private readonly Queue<object> queTask = new Queue<object>();

        /// <summary>
        /// One queued print item. IsQr chooses between a QR image and a text line, and X, Height
        /// and Width are used only for QR items.
        /// </summary>
        private class PrintBean
        {
            public bool JiacuFlag = false;
            public string PrintText = "";
            public int Font = 12;
            public bool IsQr = false;
            public int X = 0;
            public int Height = 100;
            public int Width = 100;
        }

    }
}
