/*
 * Turns a print task's tagged text into a list of positioned PrintContent items (text lines, QR
 * code images, logo images) and prints them either through a System.Drawing PrintDocument or, for
 * label sizes, through TSCPrint. PrintByDriver picks the printer and paper width, parses each
 * line's tags (size, font, bold, centre, table cells, separators, QR, logo), measures glyphs with
 * GDI+ to work out how many byte-units fit on a line, wraps text by byte length and keeps a
 * running y offset. The item list, the paper width and the label flag are instance fields:
 * PrintByDriver fills them and Print_Content reads them when _printDoc.Print() raises PrintPage. A
 * static lock serialises PrintByDriver across all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.DataTransportObject.Hall;
using LorveZo.Tool.Common;
using System.Diagnostics;
using LorveZo.Tool.TraceManager;
using System.Reactive.Linq;

namespace MiviDor.Printer
{
	/// <summary>
	/// One instance owns one PrintDocument whose PrintPage handler draws whatever contList holds at
	/// the moment Print() is called.
	/// </summary>
	public class PrintDriveService : IDisposable
    {

        private PrintDocument _printDoc = new PrintDocument();
        /// <summary>
        /// Its Document is the same _printDoc, so any preview would show the same content.
        /// </summary>
        public PrintPreviewDialog _printDialog = new PrintPreviewDialog(); //实例化打印预览控件
        // 静态对象
        private static readonly object LockObj = new object();
        private static readonly object LockObj2 = new object();
        /// <summary>
        /// Rebuilt on every PrintByDriver call and read by Print_Content during Print();
        /// AddEmptyLine also appends to it.
        /// </summary>
        List<PrintContent> contList;
        /// <summary>
        /// Non-greedy, so "&lt;b&gt;x&lt;/b&gt;" loses each tag separately and keeps "x".
        /// </summary>
        Regex regex = new Regex("<.*?>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        /// <summary>
        /// Kept only so the exception log can name the task that failed.
        /// </summary>
        string strTaskId = string.Empty;
        // 每种规格对应的打印宽度
        Dictionary<double, double> dicWidth = new Dictionary<double, double>();
        /// <summary>
        /// 打印宽度，默认是58
        /// </summary>
        double dubWidth = 58d;
        /// <summary>
        /// Used only by GetLineCharByWidth, where it multiplies the nominal width.
        /// </summary>
        double dubPexDw = 3.78;

        /// <summary>
        /// Multiplies a label task's Width and Height to get the drawing width and height; for
        /// example, a 40 by 30 label gives 140.4 by 105.3.
        /// </summary>
        double dubPix = 3.51;
        /// <summary>
        /// 顶部边距
        /// </summary>
        double dubTop = 10d;
        /// <summary>
        /// 左边边距
        /// </summary>
        double dubLeft = 45d;
        /// <summary>
        /// 标签打印纸张的宽度 
        /// </summary>
        double dubPagerWidth = 0d;
        /// <summary>
        /// 标签打印纸张的高度
        /// </summary>
        double dubPagerHeight = 0d;

        /// <summary>
        /// True only for tasks whose size matches none of the receipt cases; it routes output to
        /// TSCPrint and enables the page-height cutoff.
        /// </summary>
        private bool _isTagPrint = false; // 是否标签打印

        /// <summary>
        /// Column fractions for three-cell table rows; they sum to 0.9 of the paper width.
        /// </summary>
        static double firstCol = 0.45;
        static double secondCol = 0.30;
        static double thirdCol = 0.15;

        /// <summary>
        /// Column fractions for two-cell rows; they also sum to 0.9.
        /// </summary>
        static double colFirst = 0.6;
        static double colSecond = 0.30;
        /// <summary>
        /// 两列之间的百分比
        /// </summary>
        double[] intWidthBl;

        /// <summary>
        /// Created with task ID 0, so the shared instance never sets a DocumentName.
        /// </summary>
        private static readonly Lazy<PrintDriveService> LazyInstance = new Lazy<PrintDriveService>(() => new PrintDriveService());
        /// <summary>
        /// 共用的驱动打印服务（不带打印任务ID）
        /// </summary>
        public static PrintDriveService Instance { get { return LazyInstance.Value; } }
        #region 初始化配置信息
        /// <summary>
        /// 初始化配置信息
        /// </summary>
        /// <param name="printTaskId">打印任务ID</param>
        public PrintDriveService(int printTaskId = 0)
        {
            // 初始化为58规格
            dicWidth.Add(80, 275.33333d);
            // Maps the nominal width 58 or 80 to the drawing width used for centring and line
            // capacity.
            dicWidth.Add(58, 181.333328d);

            _printDialog.UseAntiAlias = true; 
            _printDialog.Document = _printDoc; 
            // StandardPrintController prints without the WinForms progress dialog.
            _printDialog.Document.PrintController = new StandardPrintController();
            if (printTaskId > 0)
            {
                // Puts the task ID in the spooler job name so a job can be matched back to its
                // task.
                _printDoc.DocumentName = printTaskId.ToString(); // 设置打印任务ID，在操作系统提供的触发器中会传入打印机的名称，进而可以得到打印任务ID，用于判断是否打印完成
            }
            // Print() raises PrintPage synchronously, so contList must be fully built before
            // Print() is called.
            _printDoc.PrintPage += new PrintPageEventHandler(Print_Content);
            // 打印完成事件
            _printDoc.EndPrint += PrintDoc_EndPrint;
        }

        private void PrintDoc_EndPrint(object sender, PrintEventArgs e)
        {
            // 暂时无用，若要增加打印状态的回写，传入打印任务ID作为PrintDocument的名称，就可以得到打印任务ID用于判断打印状态
        }
        #endregion

        /// <summary>
        /// 初始化打印格式
        /// </summary>
        /// <param name="colCount"></param>
        private void InitWidthBl(int colCount)
        {
            // For counts outside 2 to 5 the array keeps whatever it held before. The four- and
            // five-column fractions each sum to 1.0.
            if (colCount > 5 || colCount < 2)
            {
                return;
            }
            intWidthBl = new double[colCount];
            if (colCount == 2)
            {
                intWidthBl[0] = PrintDriveService.colFirst;
                intWidthBl[1] = PrintDriveService.colSecond;
            }
            else if (colCount == 3)
            {
                intWidthBl[0] = PrintDriveService.firstCol;
                intWidthBl[1] = PrintDriveService.secondCol;
                intWidthBl[2] = PrintDriveService.thirdCol;
            }
            else if (colCount == 4)
            {
                intWidthBl[0] = 0.45;
                intWidthBl[1] = 0.25;
                intWidthBl[2] = 0.15;
                intWidthBl[3] = 0.15;
            }
            else if (colCount == 5)
            {
                intWidthBl[0] = 0.4;
                intWidthBl[1] = 0.15;
                intWidthBl[2] = 0.15;
                intWidthBl[3] = 0.15;
                intWidthBl[4] = 0.15;
            }
        }
        /// <summary>
        /// 设置打印机名称
        /// </summary>
        /// <param name="printerName"></param>
        /// <returns></returns>
        public bool SetPrinter(string printerName, string printerBrand)
        {
            try
            {
                PrinterSettings printerSettings = _printDoc.PrinterSettings;
                // An empty name selects the machine's default printer, read from a fresh
                // PrintDocument.
                printerSettings.PrinterName = string.IsNullOrEmpty(printerName)
                                                  ? new PrintDocument().PrinterSettings.PrinterName
                                                  : printerName;
                #region 设置打印的纸张大小
                if (printerBrand != null)
                {
                    string brand = printerBrand.ToLower();
                    // For these three brands (any letter case) the last paper size in the driver's
                    // list is chosen, on both the printer settings and the document defaults.
                    if ((brand.Equals("gainscha") || brand.Equals("epson") || brand.Equals("xprinter")) && printerSettings.PaperSizes.Count > 0)
                    {
                        PaperSize pSize = printerSettings.PaperSizes[printerSettings.PaperSizes.Count - 1];
                        printerSettings.DefaultPageSettings.PaperSize = pSize;
	                    _printDoc.DefaultPageSettings.PaperSize = pSize;
                    }
                }
                #endregion
                // IsValid reports whether the named printer exists. Any exception, such as an
                // invalid brand string call, yields false instead.
                return printerSettings.IsValid;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 使用打印机打印小票
        /// </summary>
        /// <param name="list"></param>
        public void PrintByDriver(TaskDTO list)
        {
            try
            {
                // Held for the whole build-and-print so two tasks cannot overwrite contList or the
                // width fields while one is drawing.
                lock (LockObj)
                {
                    if (list == null)
                        return;
                    _isTagPrint = false;
                    // For other print types the printer chosen on an earlier call stays in effect.
                    if (list.PrintType == 3 || list.PrintType == 1)
                    {
                        // 设置打印机名称
                        bool isExistPrinter = this.SetPrinter(list.Ip, list.PrinterBrand);
                        if (!isExistPrinter)
                        {
                            DataServiceHelper.UpdatePrintStatus(list.Id, 1, 0, "没有找到后台设置的打印机");
                            return;
                        }
                    }

                    // Lines are split only on the platform newline, and empty entries are dropped.
                    string[] contentList = list.Content.Split(
                        new[] { Environment.NewLine },
                        StringSplitOptions.RemoveEmptyEntries);
                    strTaskId = list.Id.ToString();
                    // 判断打印机的宽度
                    if (list.Width == 58 || list.Content.Contains("58130"))
                    {
                        dubWidth = 58;
                        dubPagerWidth = dicWidth[dubWidth];
                    }
                    else if (list.Width == 80 && list.Height == 0)
                    {
                        dubWidth = list.Width;
                        dubPagerWidth = dicWidth[dubWidth];
                    }
                    else
                    {
                        if (list.Width == 0 && list.Height == 0)
                        {
                            dubWidth = 80;
                            dubPagerWidth = dicWidth[dubWidth];
                        }
                        else
                        {
                            // 标签打印
                            _isTagPrint = true;
                            // Label height is only used to stop adding lines; label width becomes
                            // the drawing width.
                            dubPagerWidth = (list.Width * dubPix);
                            dubPagerHeight = (list.Height * dubPix);
                        }
                    }
                    contList = new List<PrintContent>();
                    // Running y offset in drawing units; every added item advances it.
                    float fly = 0;
                    // 行间距
                    foreach (var item in contentList)
                    {
                        if (string.IsNullOrWhiteSpace(item))
                        {
                            continue;
                        }
                        string strFont = "宋体"; //设置小票字体
                        int fontSize = 8;  //字体大小设置8
                        //一个字节为2个英文字符,或1个汉字,按汉字数量计算字节符长度
                        FontStyle fs = FontStyle.Regular;
                        string text = item;
                        int indexQr = text.IndexOf("<qr>");
                        // 打印居中
                        bool bolCenter = false;
                        if (indexQr < 0)
                        {
                            int indexLogoStart = text.IndexOf("<lg>");
                            int indexLogoEnd = text.IndexOf("</lg>");
                            // The logo file follows the 58 or 80 profile; an empty or missing file
                            // makes the logo tags fall through to normal text handling.
                            string imgPath = dubWidth == 58
                                                                  ? SystemValue.LocalLogoPath58
                                                                  : SystemValue.LocalLogoPath80;
                            // 判断图片是否配置与本地并即存在于本地
                            if (indexLogoStart >= 0 && indexLogoEnd >= (indexLogoStart + 4) && !string.IsNullOrEmpty(imgPath) && File.Exists(imgPath))
                            {
                                var imgQr = imgPath;
                                int imgWidth = 0;
                                int imgHeight = 0;
                                // Loaded only to read its size and disposed at once; Print_Content
                                // reloads the image from the path.
                                using (Image img = Image.FromFile(imgQr))
                                {
                                    imgWidth = img.Width;
                                    imgHeight = img.Height;
                                }
                                contList.Add(new PrintContent()
                                {
                                    strContent = imgQr,
                                    font = strFont,
                                    fontSize = fontSize,
                                    fontStyle = fs,
                                    intX = (int)((dubPagerWidth - imgWidth) * 0.5),
                                    intY = fly,
                                    PrintType = 3
                                });
                                // Adds a 10-unit gap below each image.
                                fly += imgHeight + 10;
                                continue;
                            }
                            indexQr = text.IndexOf("<s:");
                            if (indexQr >= 0)
                            {
                                //取出数据
                                string strY = text.Substring(indexQr);
                                //看能否取字号
                                if (strY.IndexOf('>') > 0)
                                {
                                    // For "<s:12>abc</s>" the text before '>' is "<s:12", so the
                                    // part after ':' is 12. A non-numeric size makes int.Parse
                                    // throw, and the outer catch then fails the whole task.
                                    fontSize = int.Parse(strY.Substring(0, strY.IndexOf('>')).Split(':')[1]);
                                    text = text.Replace("<s:" + fontSize + ">", "");
                                }
                                //传函数给</s>去掉
                                text = text.Replace("</s>", "");
                            }
                            //去除尾部的/s/符号，不论是否开头为它
                            text = text.Replace("</s>", "");
                            // Centring is only honoured by the unwrapped path in AddLine; table
                            // cells and wrapped lines ignore it.
                            if (text.IndexOf("<c>") >= 0)//居中
                            {
                                bolCenter = true;
                                text = text.Replace("<c>", "").Replace("</c>", "");
                            }
                            indexQr = text.IndexOf("<f:");
                            if (indexQr >= 0)
                            {
                                //取出数据
                                string strY = text.Substring(indexQr);
                                //看能否取字号
                                if (strY.IndexOf('>') > 0)
                                {
                                    // Any named font is forced to 宋体, so every line is drawn in
                                    // that face.
                                    strFont = strY.Substring(0, strY.IndexOf('>')).Split(':')[1];
                                    if (strFont != "宋体")
                                    {
                                        strFont = "宋体";
                                    }
                                    text = text.Replace("<f:" + strFont + ">", "");
                                }
                                //传函数给外壳
                                text = text.Replace("</f>", "");
                            }
                            // The tag checks run in order, so a line holding both <b> and <i>,
                            // <ul> or <ml> ends up Regular.
                            if (text.Contains("<b>")) //粗体
                            {
                                fs = FontStyle.Bold;
                                text = text.Replace("<b>", "").Replace("</b>", "");
                            }
                            if (text.Contains("<i>")) //正常
                            {
                                fs = FontStyle.Regular;
                                text = text.Replace("<i>", "").Replace("</i>", "");
                            }
                            if (text.Contains("<ul>"))
                            {
                                fs = FontStyle.Regular;
                                text = text.Replace("<ul>", "").Replace("</ul>", "");
                            }
                            if (text.Contains("<ml>"))
                            {
                                fs = FontStyle.Regular;
                                text = text.Replace("<ml>", "").Replace("</ml>", "");
                            }

                            // 判断是否有分割线，只考虑宽度为80的打印机
                            if (text.Contains("--------"))
                            {
                                text += "------------";
                            }
                        }
                        else
                        {
                            // 去掉二维码格式
                            string txt = text.Replace("<c>", "").Replace("</c>", "");
                            // Everything after "<qr>" up to "</qr>" is the QR payload. "</qr>"
                            // right after "<qr>" means an empty payload and the line is skipped.
                            txt = txt.Substring(txt.IndexOf("<qr>") + 4);
                            indexQr = txt.IndexOf("</qr>");
                            // 二维码为null,直接跳过
                            if (indexQr == 0)
                            {
                                continue;
                            }
                            var qrStr = txt.Substring(0, indexQr);
                            int imgWidth = 0;
                            int imgHeight = 0;
                            // Returns a file path and fills in the image size. The path is stored
                            // as the item's content and Print_Content deletes it after drawing.
                            var imgQr = BuildQrCode.BuildQrCodeImage(qrStr, ref imgWidth, ref imgHeight);
                            contList.Add(new PrintContent()
                                             {
                                                 strContent = imgQr,
                                                 font = strFont,
                                                 fontSize = fontSize,
                                                 fontStyle = fs,
                                                 intX =
                                                     (int)((dubPagerWidth - imgWidth) * 0.5),
                                                 intY = fly,
                                                 PrintType = 2
                                             });
                            fly += imgHeight + 10;
                            continue;
                        }
                        double flCharWidth;
                        double flLineHeight;
                        //一列的长度
                        int lineLength = GetLineChar(strFont, fontSize, fs, dubPagerWidth, out flLineHeight, out flCharWidth);
                        string str = regex.Replace(text, "");
                        if (text.Contains("<|>"))
                        {
                            contList.AddRange(
                                GetTableStr(lineLength, text, fontSize, fs, strFont, flLineHeight, flCharWidth,
                                            ref fly));
                        }
                        else
                        {
                            // Any line with six or more dashes becomes a fixed dash string, cut to
                            // as many dashes as fit the paper width.
                            if (text.Contains("------")) //为分割线
                            {
                                text = "------------------------------------------------------------------------";
                                double flSize;
                                double flLineH;
                                int linelen = GetUnderLineChar(strFont, fontSize, fs, dubPagerWidth, out flLineH,
                                                               out flSize);
                                text = GetSubStr(text, linelen, "");
                                AddLineList(text, fontSize, fs, strFont, 0, flLineH, 1, false, ref fly, ref contList);
                            }
                            else
                            {
                                contList.AddRange(AddLine(lineLength, text, fontSize, fs, strFont, flLineHeight,
                                    bolCenter, dubPagerWidth, ref fly));
                            }
                        }
                        // 如果是标签类型打印，并且当前位置问高度不够，就结束
                        if (_isTagPrint && ((fly + dubTop) >= dubPagerHeight))
                        {
                            break;
                        }
                    }
                    // 判断是否是标签类型的打印
                    if (!_isTagPrint)
                    {
                        // Xprinter at 58 width gets a tiny trailing "." item below the content.
                        if (list.PrinterBrand != null && list.PrinterBrand.ToLower() == "xprinter" && list.Width == 58)
                        {
                            AddEmptyLine(fly);
                        }
                        // Print_Content never sets HasMorePages, so all content goes on a single
                        // page however long it is.
                        _printDoc.Print();
                    }
                    else
                    {
                        var printerName = string.IsNullOrEmpty(list.Ip) ? new PrintDocument().PrinterSettings.PrinterName : list.Ip;
                        // Width and height are passed as strings together with the built item
                        // list.
                        TSCPrint.PrintText(printerName, contList, list.Width.ToString(), list.Height.ToString());
                    }
                    if (list.Id > 0)
                    {
                        DataServiceHelper.UpdatePrintStatus(list.Id, 1, 1, "");
                    }
                }
            }
            catch (Exception ex)
            {
                // The status result becomes 1 when the task carries a FailureMsg and 0 otherwise,
                // with a fallback message if the exception has none.
                int results = 0;
                string msg = ex.Message;
                if (!string.IsNullOrEmpty(list.FailureMsg))
                {
                    results = 1;
                }
                if (string.IsNullOrEmpty(msg))
                {
                    msg = "打印失败";
                }

                if (list.Id > 0)
                {
                    DataServiceHelper.UpdatePrintStatus(list.Id, results, 0, msg);
                }
                // The placeholders are {0} task ID, {1} message, {2} stack trace and {3} current
                // time, so the time appears second in the text.
                SysLogsManager.Instance.AddLogs(String.Format("打印任务ID：{0},{3},异常:{1}{2}"
                                                              , strTaskId, ex.Message, ex.StackTrace, DateTime.Now));
            }
        }


        /// <summary>
        /// 计算
        /// </summary>
        /// <param name="linelen"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        List<PrintContent> AddLine(int linelen, string text, int size, FontStyle fs, string strFont, double flLineHeight, bool bolCenter,
            double dubCharWidth, ref float fly)
        {
            List<PrintContent> list = new List<PrintContent>();
            // Counts bytes in the default code page, so under a double-byte code page "ab测" is 4
            // units.
            int textlen = GetLineCharCount(text);
            if (textlen <= linelen)
            {
                AddLineList(text, size, fs, strFont, 0, flLineHeight, 1, bolCenter, ref fly, ref list);
            }
            else
            {
                // Wrapped pieces are one unit shorter than the measured capacity.
                linelen -= 1;   //如果剩余一个字符，A4纸可能会有问题，把他放在下一页
                string[] strarr = SplitStr(text, linelen);
                string right = strarr[1];
                int len = strarr.Length;
                // The first piece and every continuation are drawn left-aligned, each one line
                // lower. For example, 70 ASCII characters with a capacity of 32 (31 after the
                // reduction) give pieces of 31, 31 and 8.
                AddLineList(strarr[0], size, fs, strFont, 0, flLineHeight, 1, false, ref fly, ref list);
                while (len > 1)
                {
                    string[] s1 = SplitStr(right, linelen);
                    AddLineList(s1[0], size, fs, strFont, 0, flLineHeight, 1, false, ref fly, ref list);
                    len = s1.Length;
                    if (len > 1)
                    {
                        right = s1[1];
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 打印出来的格式转换
        /// </summary>
        /// <returns></returns>
        private void AddLineList(string strText, int size, FontStyle fs, string strFont, float flX, double lineHeight, int intPrintType,
            bool align, ref float fly, ref List<PrintContent> lstContent)
        {
            // Every item gets the current y, and y then advances by one line height, so the call
            // order sets the vertical order.
            lstContent.Add(new PrintContent()
            {
                strContent = strText,
                font = strFont,
                fontSize = size,
                fontStyle = fs,
                intX = flX,
                intY = fly,
                PrintType = intPrintType,
                AlignCenter = align
            });
            fly += Convert.ToSingle(lineHeight);
        }

        /// <summary>
        /// 表格转换
        /// </summary>
        private List<PrintContent> GetTableStr(int linelen, string text, int size, FontStyle fs, string strFont,
            double flLineHeight, double dubCharWidth, ref float fly)
        {
            //输出走纸全部用来display的字符串
            List<PrintContent> list = new List<PrintContent>();
            // Empty cells between separators are dropped, so "a<|><|>b" is treated as two cells.
            string[] splitList = text.Split(new string[] { "<|>" },
                                                StringSplitOptions.RemoveEmptyEntries);
            if (splitList.Length > 5)
            {
                //如果超过了5列，分割失败，失败后不分割
                text = text.Replace("<|>", "    ");
                // More than five cells are joined with four spaces and wrapped as ordinary text.
                list.AddRange(AddLine(linelen, text, size, fs, strFont, flLineHeight, false, dubPagerWidth, ref fly));
            }
            else
            {
                //第一列靠左对齐所分配横间距，之后将横间距均分
                string str = splitList[0];
                InitWidthBl(splitList.Length);

                double dubFirstCol = dubPagerWidth * intWidthBl[0];
                int intMaxLen = GetLineCharCount(splitList[0]);
                double dubFHeight = 0;
                double dubFCharWidth = 0;
                // Capacity of the first column alone, used to decide whether the first cell fits
                // beside the others.
                int intFirstColLen = GetLineChar(strFont, size, fs, dubFirstCol, out dubFHeight, out dubFCharWidth);
                //打印第一列
                list.AddRange(AddLine(linelen, splitList[0], size, fs, strFont, flLineHeight, false, dubPagerWidth, ref fly));
                if (intMaxLen <= intFirstColLen)//表格内容小于最大行长度
                {
                    // If the first cell fits its column, y steps back one line so the other cells
                    // share its row; otherwise they go on the line after the wrapped text.
                    fly = (float)(fly - flLineHeight);
                }
                // Cell x positions build up from the column fractions; with three cells at width
                // 275.33, cell two starts at 123.9 and cell three at 206.5.
                float colSpacing = (float)dubFirstCol;
                for (int i = 1; i < splitList.Length; i++)
                {
                    // Cells after the first are neither wrapped nor truncated, so long cells can
                    // overlap the next column.
                    AddLineList(splitList[i].Trim(), size, fs, strFont, colSpacing, flLineHeight, 1, false, ref fly, ref list);
                    colSpacing += (float)(dubPagerWidth * intWidthBl[i]);
                    // Each cell except the last steps y back, so the whole row advances y by
                    // exactly one line.
                    if (i < splitList.Length - 1)
                    {
                        fly = (float)(fly - flLineHeight);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 获取每行的字符个数
        /// </summary>
        /// <returns></returns>
        private int GetLineCharCount(string strList)
        {
            return System.Text.Encoding.Default.GetByteCount(strList);
        }

        /// <summary>
        /// 获取分割线的长度
        /// </summary>
        /// <param name="dubTestWidth"></param>
        /// <returns></returns>
        private int GetUnderLineChar(string strFont, int fontSize, FontStyle fs,
            double dubTestWidth, out double dubHeight, out double dubCharWidth)
        {
            // Measured on the screen device context with typographic format, so no padding is
            // added. The height gets 2 extra units, and the count is not doubled because "-" is a
            // single-byte character.
            FontFamily fmf = new FontFamily(strFont);
            Font font = new Font(fmf, fontSize, fs);
            dubCharWidth = 8.888;
            dubHeight = 16.666;
            string strNum = "-";
            using (Graphics fmGraph = Graphics.FromHwnd(IntPtr.Zero))
            {
                SizeF fmSize = fmGraph.MeasureString(strNum, font, Int32.MaxValue, StringFormat.GenericTypographic);
                dubCharWidth = fmSize.Width;
                dubHeight = fmSize.Height + 2;
            }
            return (int)Math.Floor(dubTestWidth / dubCharWidth);
        }
        /// <summary>
        /// 获取纸张一行能打印字符的个数
        /// </summary>
        /// <param name="strFont"></param>
        /// <param name="fontSize"></param>
        /// <param name="dubTestWidth"></param>
        /// <returns></returns>
        private int GetLineChar(string strFont, int fontSize, FontStyle fs,
            double dubTestWidth, out double dubHeight, out double dubCharWidth)
        {
            // Measures one CJK glyph and doubles the count, so the result is in the same byte
            // units as GetLineCharCount.
            FontFamily fmf = new FontFamily(strFont);
            Font font = new Font(fmf, fontSize, fs);
            dubCharWidth = 16.666;
            dubHeight = 19.01;
            string strChr = "测";
            using (Graphics fmGraph = Graphics.FromHwnd(IntPtr.Zero))
            {

                SizeF fmSize = fmGraph.MeasureString(strChr, font, Int32.MaxValue, StringFormat.GenericTypographic);
                dubCharWidth = fmSize.Width;
                dubHeight = fmSize.Height + 2;
            }

            return ((int)Math.Floor(dubTestWidth / dubCharWidth)) * 2;
        }

        /// <summary>
        /// 获取纸张一行能打印字符的个数，如果80打印机的话，可以按 28个大写汉字或56个英文字母和数字的标准来
        /// 默认80纸张是72mm的
        /// </summary>
        /// <param name="strFont"></param>
        /// <param name="fontSize"></param>
        /// <returns></returns>
        private int GetLineCharByWidth(string strFont, int fontSize, FontStyle fs, double dubWidth)
        {
            // Unlike the other measures, it uses the default string format, which includes
            // padding, and scales the width by dubPexDw before dividing.
            Font font = new Font(strFont, fontSize, fs);
            double charWidth = 16;
            using (Graphics fmGraph = Graphics.FromHwnd(IntPtr.Zero))
            {
                charWidth = fmGraph.MeasureString("测", font).Width;
            }
            return ((int)Math.Floor(dubPexDw * dubWidth / charWidth)) * 2;
        }

        /// <summary>
        /// 旋转角度
        /// </summary>
        /// <param name="printAngle"></param>
        /// <param name="pageHeight"></param>
        /// <param name="e"></param>
        private void RotateAngle(int printAngle, float pageHeight, PrintPageEventArgs e)
        {
            // The origin is shifted first so the rotated content stays on the page. Angles other
            // than 90, 180 and 270 rotate without any shift, and the local 30 hides the dubTop
            // field.
            if (printAngle <= 0)
            {
                return;
            }
            Graphics g = e.Graphics;
            int dubTop = 30;
            switch (printAngle)
            {
                case 90:
                    {
                        g.TranslateTransform(dubTop, 0);
                        break;
                    }
                case 180:
                    {
                        g.TranslateTransform(dubTop, pageHeight);
                        break;
                    }
                case 270:
                    {
                        g.TranslateTransform(0, pageHeight);
                        break;
                    }
            }
            //旋转
            g.RotateTransform(printAngle);
        }

        /// <summary>
        /// 绘制打印页面的内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Print_Content(object sender, PrintPageEventArgs e)
        {
            string imgQr = string.Empty;
            try
            {
                // Image items (types 2 and 3) hold a file path and are drawn unscaled at their
                // position; all other items are drawn as black text.
                foreach (PrintContent li in contList)
                {
                    if (li.PrintType == 2 || li.PrintType == 3)
                    {
                        Image pcImg = Image.FromFile(li.strContent);
                        // imgQr ends as the path of the last image item if that item is a QR code,
                        // and only that file is deleted after drawing.
                        imgQr = li.PrintType == 2 ? li.strContent : "";
                        e.Graphics.DrawImage(pcImg, new Point((int)li.intX, (int)li.intY));
                        pcImg.Dispose();
                    }
                    else
                    {
                        Font f = new Font(li.font, li.fontSize, li.fontStyle);
                        if (!li.AlignCenter)
                        {
                            e.Graphics.DrawString(li.strContent, f, Brushes.Black, li.intX, li.intY);
                        }
                        else
                        {
                            SizeF size = e.Graphics.MeasureString(li.strContent, f);
                            // Centred x is half the leftover width; for example, paper 275.33 and
                            // text measuring 100 give 87.67, ignoring intX.
                            e.Graphics.DrawString(li.strContent, f, Brushes.Black,
                                Convert.ToSingle((dubPagerWidth - size.Width) * 0.5), li.intY);
                        }
                    }
                }
                if (imgQr != "")
                {
                    File.Delete(imgQr);
                }

            }
            catch (Exception ex)
            {
                // Drawing errors are logged and not rethrown, so Print() and the status update in
                // PrintByDriver still go ahead.
                SysLogsManager.Instance.AddLogs("打印异常：" + ex.Message);
            }
        }
        /// <summary>
        /// 把打印内容绘制到图片上
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="contList"></param>
        void GetResultIntoImage(ref Image temp, List<PrintContent> contList)
        {
            Graphics g = Graphics.FromImage(temp);
            int intTestTimes = 1;
            int dubTest = 0;
            Brush brush = new SolidBrush(Color.Black);
            foreach (PrintContent printContent in contList)
            {
                Font font = new Font("宋体", 10);
                dubTest++;
                // Text is offset by the left and top margins and lifted by 6, 12 and then 18 units
                // for the first, second and all later items, because intTestTimes stops at 3.
                g.DrawString(printContent.strContent, font, brush, (float)(printContent.intX + dubLeft), (float)(printContent.intY + dubTop - (intTestTimes * 6)));
                if (intTestTimes < 3)
                {
                    intTestTimes++;
                }
            }
            g.Dispose();
        }


        /// <summary>
        /// 按字节长度截取字符串，超出长度时以endStr结尾
        /// </summary>
        /// <param name="s"></param>
        /// <param name="l"></param>
        /// <returns></returns>
        public string GetSubStr(string s, int l, string endStr)
        {
            // At most l+1 characters are examined. ASCII encoding turns each non-ASCII character
            // into '?' (63), which counts as 2 units, as does a literal '?'.
            string temp = s.Substring(0, (s.Length < l + 1 ? s.Length : l + 1)); //取足 l+1,防止 l溢出
            byte[] bytes = Encoding.ASCII.GetBytes(temp);
            string r = "";
            int j = 0;
            for (int i = 0; i < temp.Length; i++)
            {
                if (bytes[i] == 63)
                {
                    j += 2;
                }
                else
                {
                    j++;
                }

                // Characters are kept while the running count leaves room for endStr. For "abcdef"
                // with l 4 and endStr "..", "ab" is kept, the loop stops at count 5 and the result
                // is "ab..".
                if (j <= l - endStr.Length)
                {
                    r += temp.Substring(i, 1);
                }
                else if (j > l)
                {
                    break;
                }
            }
            // If everything examined fits in l, the examined text is returned as is, without
            // endStr.
            if (j <= l)
            {
                r = temp;
                endStr = "";
            }
            r += endStr;
            return r;
        }

        /// <summary>
        /// 按字节长度拆分字符串，超出部分放在第二个元素中
        /// </summary>
        /// <param name="s"></param>
        /// <param name="l"></param>
        /// <returns></returns>
        public string[] SplitStr(string s, int l)
        {
            //非ASCII字符会被转换为63
            byte[] bytes = Encoding.ASCII.GetBytes(s);
            // right collects the part that fits and becomes element 0; left collects the overflow
            // and becomes element 1.
            string right = "";
            int j = 0;
            string left = "";
            string[] r;
            for (int i = 0; i < s.Length; i++)
            {
                if (bytes[i] == 63)
                {
                    j += 2;
                }
                else
                {
                    j++;
                }
                // The count only grows, so once one character overflows all later ones do too. For
                // example, "ab测cd" with l 3 gives ["ab", "测cd"].
                if (j <= l)
                {
                    right += s.Substring(i, 1);
                }
                else if (j > l)
                {
                    left += s.Substring(i, 1);  //left指被截断后在转到下一行的那部分
                }
            }

            if (left.Length > 0)
            {
                r = new string[2];
                r[1] = left;
            }
            else
            {
                r = new string[1];
            }
            r[0] = right;
            return r;
        }

        /// <summary>
        /// Works on a copy of y, so only contList changes; any error is swallowed and the page is
        /// printed without the extra item.
        /// </summary>
        private void AddEmptyLine(float y)
        {
            try
            {
                float fly = y;
                string text = ".";
                double flCharWidth;
                double flLineHeight;
                int linelen = GetUnderLineChar("宋体", 3, FontStyle.Regular, dubPagerWidth, out flLineHeight, out flCharWidth);
                text = GetSubStr(text, linelen, "");
                AddLineList(text, 3, FontStyle.Regular, "宋体", 0, flLineHeight, 1, false, ref fly, ref contList);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public void Dispose()
        {
            // The dialog is disposed only together with the document. Clearing contList leaves the
            // list object in place for a later task.
            if (_printDoc != null)
            {
                _printDoc.Dispose();
                _printDialog.Dispose();
            }
            if (contList != null)
            {
                contList.Clear();
            }
        }

    }

    /// <summary>
    /// One positioned item of the page: text in a given font, or for types 2 and 3 an image file
    /// path in strContent. AlignCenter is only read for text items and then replaces intX.
    /// </summary>
    public class PrintContent
    {
        /// <summary>
        /// 字体大小
        /// </summary>
        public int fontSize { get; set; }
        /// <summary>
        /// 字体样式
        /// </summary>
        public FontStyle fontStyle { get; set; }
        /// <summary>
        /// 打印内容
        /// </summary>
        public string strContent { get; set; }
        /// <summary>
        /// 坐标X
        /// </summary>
        public float intX { get; set; }
        /// <summary>
        /// 字体
        /// </summary>
        public string font { get; set; }
        /// <summary>
        /// y位置
        /// </summary>
        public float intY { get; set; }
        /// <summary>
        /// 打印类型 1-文本 2-二维码 3-图片
        /// </summary>
        public int PrintType { get; set; }
        /// <summary>
        /// 是否居中
        /// </summary>
        public bool AlignCenter { get; set; }
    }
}
