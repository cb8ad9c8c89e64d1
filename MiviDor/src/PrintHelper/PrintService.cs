/*
 * Turns a print task's tagged text into positioned text, table-cell and image entries, then prints
 * them through the Windows print driver or hands them to the tag printer helper. PrintTaskByDriver
 * records the task, picks a page width and parses each line's markup. It measures fonts to work
 * out line capacity, wraps text or lays out table cells, and fills contList. PrintDocument.Print
 * then raises the PrintPage handler, which draws that shared list. A static lock lets only one
 * task at a time use any instance's shared layout state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MiviDor.Printer;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Print;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;
using DataDto = LorveZo.DataTransportObject;

namespace MiviDor.PrintHelper
{
    public class PrintService : IDisposable
    {
        /// <summary>
        /// Static, so every PrintService instance in the process shares it and whole tasks are laid
        /// out and printed one after another.
        /// </summary>
        private static readonly object LockObj = new object();

        private PrintDocument _printDoc = new PrintDocument();
        /// <summary>
        /// The dialog is bound to _printDoc in the constructor and is disposed together with it.
        /// </summary>
        public PrintPreviewDialog _printDialog = new PrintPreviewDialog();

        /// <summary>
        /// Built by PrintTaskByDriver and read by Print_Content on each PrintPage event, so it must
        /// be complete before Print is called. Each entry carries a type: 1 text, 2 QR image file,
        /// 3 logo file.
        /// </summary>
        private List<PrintContent> contList;

        /// <summary>
        /// Matches any angle-bracket tag lazily, so "&lt;b&gt;x&lt;/b&gt;" becomes "x".
        /// </summary>
        Regex regex = new Regex(@"<.*?>", RegexOptions.IgnoreCase);

        /// <summary>
        /// Kept only so the exception handler can name the task in the log.
        /// </summary>
        private string strTaskId = string.Empty;


        /// <summary>
        /// Column fractions of the page width for three-column rows; colFirst and colSecond are the
        /// two-column fractions.
        /// </summary>
        private static double firstCol = 0.5, secondCol = 0.25, thirdCol = 0.15;
        private static double colFirst = 0.7, colSecond = 0.2;


        /// <summary>
        /// Set by InitWidthBl for the current row's cell count; storeWidthBl is only filled for
        /// three columns.
        /// </summary>
        private double[] intWidthBl;
        private double[] storeWidthBl;

        /// <summary>
        /// Maps a receipt width (58 or 80) to the page width in drawing units used for wrapping and
        /// centering.
        /// </summary>
        Dictionary<double, double> dicWidth = new Dictionary<double, double>();

        private double dubWidth = 58;//58打印机宽度为58mm
        /// <summary>
        /// Multiplier used by GetLineCharByWidth to turn a width into drawing units; dubPix does
        /// the same for tag label width and height.
        /// </summary>
        private double dubPexDw = 3.78;
        private double dubPix = 3.51;
        /// <summary>
        /// Offsets used by GetResultIntoImage; dubTop is also the bottom margin in the tag-print
        /// height check.
        /// </summary>
        private double dubTop = 10, dubLeft = 45;
        private double dubPagerWidth = 0, dubPagerHeight = 0;
        private bool _isTagPrint = false;
        private bool _keepQrImage = false;

        /// <summary>
        /// A positive task id becomes the document name; zero or less leaves the default name.
        /// </summary>
        public PrintService(int printTaskId = 0)
        {
            dicWidth.Add(80, 275.33333);
            dicWidth.Add(58, 181.333328);
            _printDialog.UseAntiAlias = true;
            _printDialog.Document = _printDoc;
            // StandardPrintController prints without showing the progress dialog that the default
            // controller displays.
            _printDialog.Document.PrintController = new StandardPrintController();
            if (printTaskId > 0)
            {
                _printDoc.DocumentName = printTaskId.ToString();
            }
            // Print_Content draws contList on each PrintPage event raised by _printDoc.Print.
            _printDoc.PrintPage += new PrintPageEventHandler(Print_Content);
            _printDoc.EndPrint += this.PrintDoc_EndPrint;
        }

        void PrintDoc_EndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
        }


        /// <summary>
        /// Fills intWidthBl with per-column fractions of dubPagerWidth for 2 to 5 cells. A cell is
        /// drawn at the sum of the fractions before it, so the last fraction never positions
        /// anything. For counts outside 2 to 5 it returns early and the arrays keep whatever the
        /// previous row set.
        /// </summary>
        private void InitWidthBl(int colCount)
        {
            if (colCount > 5 || colCount < 2)// 5列限制 
            {
                return;
            }
            intWidthBl = new double[colCount];

            if (colCount == 2)
            {
                intWidthBl[0] = colFirst;
                intWidthBl[1] = colSecond;
            }
            else if (colCount == 3)
            {
                intWidthBl[0] = firstCol;
                intWidthBl[1] = secondCol;
                intWidthBl[2] = thirdCol;

                // Store layout for three columns puts the middle cell at 40% and the last at 60%
                // of the page width, instead of 50% and 75%.
                storeWidthBl = new double[colCount];
                storeWidthBl[0] = 0.4;
                storeWidthBl[1] = 0.2;
                storeWidthBl[2] = 0.4;
            }
            else if (colCount == 4)
            {
                intWidthBl[0] = 0.55;
                intWidthBl[1] = 0.15;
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
        /// Applies the printer to _printDoc and reports whether the driver accepts the name. An
        /// exception while setting it also yields false.
        /// </summary>
        public bool SetPrinter(string printerName, string printerBrand)
        {
            try
            {
                PrinterSettings info = _printDoc.PrinterSettings;
                // An empty or null name falls back to the system default printer, read from a
                // fresh PrintDocument.
                info.PrinterName = string.IsNullOrEmpty(printerName) ? new PrintDocument().PrinterSettings.PrinterName : printerName;
                if (printerBrand != null && printerBrand.ToLower() == "gainscha")
                {
                    // For this brand the last paper size the driver lists is chosen, on both the
                    // printer settings and the document defaults.
                    if (info.PaperSizes.Count > 0)
                    {
                        var size = info.PaperSizes[info.PaperSizes.Count - 1];
                        info.DefaultPageSettings.PaperSize = size;
                        _printDoc.DefaultPageSettings.PaperSize = size;
                    }
                }

                return info.IsValid ? true : false;//判断名称是否有效
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Records the task unless it is a reprint, then lays out its lines into contList and
        /// prints Times copies. Any exception is caught here, stored as a failure on the task
        /// record and logged, so callers never see it.
        /// </summary>
        public void PrintTaskByDriver(PrintTask list, bool isRepeatPrint = false, bool isStorePrint = false)
        {
            try
            {
                lock (LockObj)
                {
                    // Leaving here inside the try means the catch block never sees a null task.
                    if (list == null) return;


                    // Reset for every task, because the field persists on the instance between
                    // calls.
                    _isTagPrint = false;
                    if (!isRepeatPrint)
                    {
                        list.FailureMsg = "";
                        list.IsDone = true;
                        list.IsSuccess = true;
                        // The task is stored as done and successful before printing; a failure
                        // later changes the record through UpdatePrintStatus in the catch block.
                        long printTaskId = DataServiceHelper.InsertPrintTask(list);

                        list.Id = int.Parse(printTaskId.ToString());
                        // For print type 3 with IsPrintCode set, a QR line holding the new task id
                        // is appended, so it is parsed below like any other <qr> line.
                        if (list.PrintType == 3)
                        {
                            if (list.IsPrintCode)
                               
                                list.Content += "\r\n<qr><printtask:id>" + printTaskId.ToString() + "</qr>\r\n";
                        }

                        if (list.Id > 0 && list.OrderGoodsIds != null && list.OrderGoodsIds.Any())
                        {
                            OrderService.AddPrintOrderGoods(list);
                        }
                    }

                       // Any "OrderNO" text in the content is replaced by the task id; for a
                       // reprint that is the id the caller passed.
                       list.Content = list.Content.Replace("OrderNO", list.Id.ToString());

                    var lineList = list.Content.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                    strTaskId = list.Id.ToString();

                    // Width selection: 58, or content containing "58130", gives 58; 80 with no
                    // height gives 80; 0×0 defaults to 80. Any other size is a label in drawing
                    // units. For example, 40×30 gives 40×3.51 = 140.4 wide and 105.3 high, and
                    // sets tag mode.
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
                            _isTagPrint = true;
                            dubPagerWidth = list.Width * dubPix;
                            dubPagerHeight = list.Height * dubPix;
                        }
                    }

                    contList = new List<PrintContent>();

                    // Running y position in drawing units, advanced by each entry added below.
                    float flly = 0;
                    foreach (string s in lineList)
                    {
                        if (String.IsNullOrWhiteSpace(s))
                        {
                            continue;
                        }
                        // Every line starts from SimSun size 8 regular; tags on the line change
                        // these only for that line.
                        string strFontFamily = "宋体";//默认字体
                        int nFontSize = 8;//默认大小
                        FontStyle _fontStyle = FontStyle.Regular;
                        string strContent = s;

                        int nIndex = strContent.IndexOf("<qr>");
                        bool isCenter = false;

                        // Lines without <qr> are text or logo; a QR line skips all text parsing.
                        if (nIndex < 0)
                        {
                            //提取Logo
                            var logoStartIndex = strContent.IndexOf("<lg>");
                            var logoEndIndex = strContent.IndexOf("</lg>");
                            // A <lg> line is drawn as the configured logo file centered on the
                            // page, only if the file exists. The rest of the line is ignored.
                            if (logoStartIndex >= 0 && logoEndIndex >= logoStartIndex + 4 && SystemValue.LocalLogoPath != "" && System.IO.File.Exists(SystemValue.LocalLogoPath))
                            {
                                var logrImgPath = SystemValue.LocalLogoPath;
                                var width = 0;
                                var heigh = 0;
                                
                                // The image is opened only to read its size and is disposed at
                                // once; Print_Content opens the file again when drawing.
                                using (Image newImage = Image.FromFile(logrImgPath))
                                {
                                    width = newImage.Width;
                                    heigh = newImage.Height;
                                }

                                contList.Add(new PrintContent()
                                {
                                    strContent = logrImgPath,
                                    font = strFontFamily,
                                    fontSize = nFontSize,
                                    fontStyle = _fontStyle,
                                    intX = (int)((dubPagerWidth - width) * 0.5),
                                    intY = flly,
                                    PrintType = 3
                                });
                                // The next line starts 10 units below the logo.
                                flly += heigh + 10;
                                continue;
                            }

                            nIndex = strContent.IndexOf("<s:");//字号
                            if (nIndex >= 0)
                            {
                                // For "<s:12>Total</s>", the text up to '>' is "<s:12", and the
                                // part after ':' gives size 12. A non-numeric size throws in
                                // int.Parse, and the whole task fails.
                                string supstr = strContent.Substring(nIndex);
                                if (supstr.IndexOf('>') > 0)
                                {
                                    nFontSize = int.Parse(supstr.Substring(0, supstr.IndexOf('>')).Split(':')[1]);
                                    strContent = strContent.Replace("<s:" + nFontSize + ">", "");
                                }

                                strContent = strContent.Replace("</s>", "");
                            }
                            strContent = strContent.Replace("</s>", "");

                            // Centering applies only when the line does not wrap in AddLine.
                            if (strContent.IndexOf("<c>") >= 0)
                            {
                                isCenter = true;
                                strContent = strContent.Replace("<c>", "").Replace("</c>", "");
                            }

                            nIndex = strContent.IndexOf("<f:");
                            if (nIndex >= 0)//字体
                            {
                                string fontstr = strContent.Substring(nIndex);
                                if (fontstr.IndexOf('>') > 0)
                                {
                                    // Whatever family the tag names, SimSun is used; the Replace
                                    // then only strips the tag when it named SimSun.
                                    strFontFamily = fontstr.Substring(0, fontstr.IndexOf('>')).Split(':')[1];
                                    if (strFontFamily != "宋体")
                                    {
                                        strFontFamily = "宋体";
                                    }
                                    strContent = strContent.Replace("<f:" + strFontFamily + ">", "");
                                }
                                strContent = strContent.Replace("</f>", "");
                            }                                                      

                            // Bold is the only style tag that changes the font; the italic,
                            // underline and strike tags below are removed and set Regular.
                            if (strContent.Contains("<b>"))//加粗
                            {
                                _fontStyle = FontStyle.Bold;
                                strContent = strContent.Replace("<b>", "").Replace("</b>", "");
                            }

                            if (strContent.Contains("<i>"))
                            {
                                _fontStyle = FontStyle.Regular;
                                strContent = strContent.Replace("<i>", "").Replace("</i>", "");
                            }

                            if(strContent.Contains("<ul>"))//下划线
                            {
                                _fontStyle = FontStyle.Regular;
                                strContent = strContent.Replace("<ul>", "").Replace("</ul>", "");
                            }

                            if (strContent.Contains("<ml>"))//中划线
                            {
                                _fontStyle = FontStyle.Regular;
                                strContent = strContent.Replace("<ml>", "").Replace("</ml>", "");
                            }

                            // A line with eight or more dashes also has the "------" substring
                            // tested later, so it is rebuilt as a measured divider there unless it
                            // is a table row.
                            if (strContent.Contains("--------"))//补充短划线
                            {
                                strContent += "------------";
                            }
                        }
                        else
                        {
                            // Takes the text between <qr> and </qr>; an empty pair adds nothing
                            // for the line.
                            string strContent2 = strContent.Replace("<c>", "").Replace("</c>", "");
                            strContent2 = strContent2.Substring(strContent2.IndexOf("<qr>") + 4);
                            nIndex = strContent2.IndexOf("</qr>");
                            if (nIndex == 0)
                                continue;
                            string qrContent = strContent2.Substring(0, nIndex);
                            int qrImgWidth = 0;
                            int qrImgHeight = 0;
                            // The generated image file is drawn as type 2 and deleted after the
                            // last copy prints. The logo is type 3 and its file is kept.
                            string qrcodeImg = LorveZo.Tool.Common.BuildQrCode.BuildQrCodeImage(qrContent, ref qrImgWidth, ref qrImgHeight);


                            contList.Add(new PrintContent()
                            {
                                strContent = qrcodeImg,
                                font = strFontFamily,
                                fontSize = nFontSize,
                                fontStyle = _fontStyle,
                                intX = (int)((dubPagerWidth - qrImgWidth) * 0.5),
                                intY = flly,
                                PrintType = 2
                            });
                            flly += qrImgHeight + 10;
                            continue;
                        }

                        double dubHeight = 0;
                        double dubCharWidth = 0;
                        // Measures the current font against the full page width: intLineLen is the
                        // capacity in single-byte units, dubHeight the line step.
                        int intLineLen = GetLineChar(strFontFamily, nFontSize, _fontStyle, dubPagerWidth, out dubHeight, out dubCharWidth);

                        string strFilterContent = regex.Replace(strContent, "");//去掉<>标签
                        // Rows with cell separators go to a table layout; isStorePrint only
                        // changes the three-column fractions.
                        if (strContent.Contains("<|>"))//如果有表格格式则表格格式打印输出
                        {

                            if (!isStorePrint)
                            {
                                contList.AddRange(GetTableStr(intLineLen, strContent, nFontSize, _fontStyle, strFontFamily, dubHeight, dubCharWidth, ref flly));
                            }
                            else
                            {
                                contList.AddRange(GetTableStrForStore(intLineLen, strContent, nFontSize, _fontStyle, strFontFamily, dubHeight, dubCharWidth, ref flly));
                            }

                        }
                        else if (strContent.Contains("------"))//补充短划线
                        {
                            // Any dashed line is replaced by a long run of dashes cut to as many
                            // dash glyphs as fit the page width. With 30 fitting, GetSubStr keeps
                            // 30 of the 72 dashes.
                            strContent = "------------------------------------------------------------------------";
                            double dubUnderLineHeight = 0;
                            double dubUnderLineCharWidth = 0;
                            int intUderLinelen = GetUnderLineChar(strFontFamily, nFontSize, _fontStyle, dubPagerWidth, out dubUnderLineHeight, out dubUnderLineCharWidth);
                            strContent = GetSubStr(strContent, intUderLinelen, "");
                            AddLineList(strContent, nFontSize, _fontStyle, strFontFamily, 0, dubUnderLineHeight, 1, false, ref flly, ref contList);

                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(strContent))
                                contList.AddRange(AddLine(intLineLen, strContent, nFontSize, _fontStyle, strFontFamily, dubHeight, isCenter, dubPagerWidth, ref flly));
                        }

                        // In tag mode layout stops once the next y plus the top margin reaches the
                        // label height; remaining lines are dropped.
                        if (_isTagPrint && flly + (int)dubTop >= dubPagerHeight)
                        {
                            break;
                        }
                    }

                    if (!_isTagPrint)
                    {
                        // Xprinter at 58 width gets a trailing tiny dot line below the content.
                        if (string.Compare(list.PrinterBrand, "xprinter", true) == 0 && list.Width == 58)
                        {
                            AddEmptyLine(flly);
                        }
                        for (int times = 0; times < list.Times; times++)
                        {
                            // Every copy but the last keeps the QR image file, so Print_Content
                            // deletes it only after the final copy is drawn.
                            _keepQrImage = times < list.Times - 1;
                            // Each Print call raises PrintPage and prints one page from the same
                            // contList.
                            _printDoc.Print();
                        }
                    }
                    else
                    {
                        // The label path sends contList to TSCPrint using the task's Ip as the
                        // printer name, or the system default when Ip is empty.
                        var iPrintName =
                            string.IsNullOrEmpty(list.Ip) ? new PrintDocument().PrinterSettings.PrinterName : list.Ip;
                        // Both branches call PrintText Times times when Times is above 1;
                        // otherwise it is called once, even when Times is 0, unlike the driver
                        // loop.
                        if (list.Times > 1)
                        {
                            for (int times = 0; times < list.Times; times++)
                            {
                                TSCPrint.PrintText(iPrintName, contList, list.Width.ToString(), list.Height.ToString());
                            }
                        }
                        else
                        {
                            TSCPrint.PrintText(iPrintName, contList, list.Width.ToString(), list.Height.ToString());
                        }
                    }

                    // A reprint is marked successful only after every copy was sent without an
                    // exception.
                    if (isRepeatPrint)
                    {
                        DataServiceHelper.UpdatePrintStatus(list.Id, 1, 1, "重打厨单成功");
                    }
                }
            }
            catch (Exception ex)
            {

                // An empty message becomes a generic failure text. The platform's
                // invalid-printer-name message is stored as an empty string.
                string errMsg = ex.Message;
                if (string.IsNullOrEmpty(errMsg)) errMsg = "打印失败";
                else if (errMsg == "指定的打印机名称无效。")
                    errMsg = string.Empty;
                // A task that never got an id is inserted as a failed record; otherwise the
                // existing record's status is updated to failure.
                if (!isRepeatPrint && list.Id < 1)
                {
                    list.FailureMsg = errMsg;
                    list.IsDone = false;
                    list.IsSuccess = false;
                    DataServiceHelper.InsertPrintTask(list);
                }
                else
                {
                    DataServiceHelper.UpdatePrintStatus(list.Id, 1, 0, errMsg);
                }
                PrintHandle.Instance.RefreshPrint();

                SysLogsManager.Instance.AddLogs(string.Format("打印任务ID：{0},{3},异常:{1}{2}"
                    , strTaskId, ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Wraps text into lines of at most linelen single-byte units and returns one entry per
        /// line. The capacity is reduced by one before the first split, and the loop keeps using
        /// that value. With linelen 36 and a 40-unit text, the split is at 35, leaving 5 units on a
        /// second line.
        /// </summary>
        private List<PrintContent> AddLine(int linelen, string text, int size, FontStyle fs, string strFont, double flLineHeight, bool bolCenter, double dubCharWidth, ref float fly)
        {
            List<PrintContent> lstContent = new List<PrintContent>();

            int nCunt = GetLineCharCount(text);
            // Fits uses the Encoding.Default byte count. Where the system code page stores a CJK
            // character in two bytes, it counts as 2, matching the doubled capacity from
            // GetLineChar.
            if (nCunt > linelen)
            {
                string[] strList = SplitStr(text, --linelen);

                string strContentArr = strList[1];
                int insertLength = strList.Length;

                // Wrapped lines always start at x = 0 and are never centered, even when bolCenter
                // is true.
                AddLineList(strList[0], size, fs, strFont, 0, flLineHeight, 1, false, ref fly, ref lstContent);

                // Stops when SplitStr returns a single element, meaning the remainder fit on one
                // line.
                while (insertLength > 1)
                {
                    string[] strInserArr = SplitStr(strContentArr, linelen);
                    AddLineList(strInserArr[0], size, fs, strFont, 0, flLineHeight, 1, false, ref fly, ref lstContent);
                    insertLength = strInserArr.Length;
                    if (insertLength > 1)
                    {
                        strContentArr = strInserArr[1];
                    }
                }
            }
            else
            {
                AddLineList(text, size, fs, strFont, 0, flLineHeight, 1, bolCenter, ref fly, ref lstContent);
            }

            return lstContent;
        }

        /// <summary>
        /// 添加行
        /// </summary>
        /// <param name="strText">内容</param>
        /// <param name="size">字号</param>
        /// <param name="intPrintType">=1 文本 =2 图片</param>
        private void AddLineList(string strText, int size, FontStyle fs, string strFont, float flX, double lineHeight, int intPrintType, bool align, ref float fly, ref List<PrintContent> lstContent)
        {
            // Appends one entry at the current y and then moves y down by lineHeight, so the next
            // entry sits one line lower.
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
            fly += (float)lineHeight;
        }



        /// <summary>
        /// Lays out one table row. More than five cells are joined with spaces and wrapped as plain
        /// text. Otherwise the first cell is wrapped across the page, and later cells start at the
        /// accumulated column fractions. For an 80 page width (275.33) with three cells, the second
        /// starts at 137.67 and the third at 206.5.
        /// </summary>
        private List<PrintContent> GetTableStr(int linelen, string text, int size, FontStyle fs, string strFont, double flLineHeight, double dubCharWidth, ref float fly)
        {
            List<PrintContent> lstContent = new List<PrintContent>();
            string[] strList = text.Split(new[] { "<|>" }, StringSplitOptions.RemoveEmptyEntries);
            if (strList.Length > 5)
            {
                text = text.Replace("<|>", "    ");
                lstContent.AddRange(AddLine(linelen, text, size, fs, strFont, flLineHeight, false, dubPagerWidth, ref fly));
            }
            else
            {
                string strFirst = strList[0];
                InitWidthBl(strList.Length);
                // The first column's width, measured below in the same font, tells whether the
                // first cell fits before the second column starts.
                float flLeft = (float)(dubPagerWidth * intWidthBl[0]);

                int intByeLen = GetLineCharCount(strList[0]);
                double dubTH = 0;
                double dubTchW = 0;
                int intFirstChar = GetLineChar(strFont, size, fs, flLeft, out dubTH, out dubTchW);

                lstContent.AddRange(AddLine(linelen, strList[0], size, fs, strFont, flLineHeight, false, dubPagerWidth, ref fly));
                if (intByeLen <= intFirstChar)
                {
                    // When the first cell fits its column, y is stepped back so the next cells
                    // share its line. A wrapped first cell pushes the other cells below it.
                    fly -= (float)flLineHeight;
                }
                float flInsertWidth = (float)flLeft;
                for (int i = 1; i < strList.Length; i++)//i=1,跳过标头
                {
                    AddLineList(strList[i].Trim(), size, fs, strFont, flInsertWidth, flLineHeight, 1, false, ref fly, ref lstContent);
                    flInsertWidth = (float)(dubPagerWidth * intWidthBl[i]) + flInsertWidth;
                    // Each cell but the last steps y back one line, so the row adds one line
                    // height in total.
                    if (i < strList.Length - 1)
                    {
                        fly -= (float)flLineHeight;
                    }
                }
            }

            return lstContent;
        }

        /// <summary>
        /// Same layout as GetTableStr, except three-cell rows use the store fractions 0.4, 0.2 and
        /// 0.4.
        /// </summary>
        private List<PrintContent> GetTableStrForStore(int linelen, string text, int size, FontStyle fs, string strFont, double flLineHeight, double dubCharWidth, ref float fly)
        {
            List<PrintContent> lstContent = new List<PrintContent>();
            string[] strList = text.Split(new[] { "<|>" }, StringSplitOptions.RemoveEmptyEntries);
            if (strList.Length > 5)
            {
                text = text.Replace("<|>", "    ");
                lstContent.AddRange(AddLine(linelen, text, size, fs, strFont, flLineHeight, false, dubPagerWidth, ref fly));
            }
            else
            {
                string strFirst = strList[0];
                InitWidthBl(strList.Length);
                // For other cell counts the regular fractions from InitWidthBl apply.
                double[] widthBl = strList.Length == 3 ? storeWidthBl : intWidthBl;
                float flLeft = (float)(dubPagerWidth * widthBl[0]);

                int intByeLen = GetLineCharCount(strList[0]);
                double dubTH = 0;
                double dubTchW = 0;
                int intFirstChar = GetLineChar(strFont, size, fs, flLeft, out dubTH, out dubTchW);

                lstContent.AddRange(AddLine(linelen, strList[0], size, fs, strFont, flLineHeight, false, dubPagerWidth, ref fly));
                if (intByeLen <= intFirstChar)
                {
                    fly -= (float)flLineHeight;
                }
                float flInsertWidth = (float)flLeft;
                for (int i = 1; i < strList.Length; i++)//i=1,跳过标头
                {
                    AddLineList(strList[i].Trim(), size, fs, strFont, flInsertWidth, flLineHeight, 1, false, ref fly, ref lstContent);
                    flInsertWidth = (float)(dubPagerWidth * widthBl[i]) + flInsertWidth;
                    if (i < strList.Length - 1)
                    {
                        fly -= (float)flLineHeight;
                    }
                }
            }

            return lstContent;
        }
        /// <summary>
        /// Width in single-byte units, taken as the byte count in the system default encoding.
        /// </summary>
        private int GetLineCharCount(string strList)
        {
            return Encoding.Default.GetByteCount(strList);
        }

        /// <summary>
        /// 获得一行对应长度和高度，以及平均每个字的长度
        /// </summary>
        /// <param name="dubHeight">文字高度</param>
        /// <param name="dubCharWidth">文字长度</param>
        private int GetUnderLineChar(string strFont, int fontSize, FontStyle fs, double dubTestWidth, out double dubHeight, out double dubCharWidth)
        {
            // Measures one dash with typographic formatting and returns how many fit in
            // dubTestWidth, without doubling. The line height gets 2 units of padding. The
            // assigned values are replaced by the measurement.
            FontFamily fontFamily = new FontFamily(strFont);
            Font font = new Font(fontFamily, fontSize, fs);

            string text = "-";
            dubCharWidth = 8.888;
            dubHeight = 16.666;
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                SizeF sizef = g.MeasureString(text, font, int.MaxValue, StringFormat.GenericTypographic);
                dubCharWidth = sizef.Width;
                dubHeight = sizef.Height + 2;
            }

            return (int)Math.Floor(dubTestWidth / dubCharWidth);
        }

        /// <summary>
        /// Measures one CJK glyph and returns twice the number that fit, giving capacity in
        /// single-byte units. A 10-unit glyph on a 181.33 width gives floor(18.13) × 2 = 36.
        /// </summary>
        private int GetLineChar(string strFont, int fontSize, FontStyle fs, double dubTestWidth, out double dubHeight, out double dubCharWidth)
        {
            FontFamily fontFamily = new FontFamily(strFont);
            Font font = new Font(fontFamily, fontSize, fs);

            string text = "测";
            dubCharWidth = 16.666;
            dubHeight = 19.01;
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                SizeF sizef = g.MeasureString(text, font, int.MaxValue, StringFormat.GenericTypographic);
                dubCharWidth = sizef.Width;
                dubHeight = sizef.Height + 2;                
            }

            return (int)Math.Floor(dubTestWidth / dubCharWidth) * 2;
        }

        /// <summary>
        /// Converts the width with dubPexDw and divides by the glyph width from the default
        /// MeasureString formatting. A width of 58 becomes 219.24 units before division. The
        /// parameter hides the dubWidth field.
        /// </summary>
        private int GetLineCharByWidth(string strFont, int fontSize, FontStyle fs, double dubWidth)
        {
            Font font = new Font(strFont, fontSize, fs);

            double perWidth = 16;
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                perWidth = g.MeasureString("测", font).Width;
            }

            return (int)Math.Floor(dubPexDw * dubWidth / perWidth) * 2;
        }

        /// <summary>
        /// 调整页面角度
        /// </summary>
        private void RotateAngle(int printAngle, float pageHeight, PrintPageEventArgs e)
        {
            // Zero or negative angles leave the transform untouched.
            if (printAngle <= 0)
                return;
            Graphics g = e.Graphics;
            int marginBottom = 30;
            // The translation keeps the rotated content on the page for 90, 180 and 270; any other
            // positive angle is rotated about the origin without it.
            switch (printAngle)
            {
                case 90:
                    g.TranslateTransform(marginBottom, 0);
                    break;
                case 180:
                    g.TranslateTransform(marginBottom, pageHeight);
                    break;
                case 270:
                    g.TranslateTransform(0, pageHeight);
                    break;
            }
            g.RotateTransform(printAngle);
        }

        /// <summary>
        /// PrintPage handler: draws every contList entry on one page. HasMorePages is never set, so
        /// each Print call produces a single page.
        /// </summary>
        private void Print_Content(object sender, PrintPageEventArgs e)
        {
            string strImage = String.Empty;
            try
            {
                foreach (PrintContent pc in contList)
                {
                    if (pc.PrintType == 2 || pc.PrintType == 3) //图片打印
                    {
                        // Image entries are loaded from their file path for each page and disposed
                        // after drawing, so the file stays unlocked for deletion.
                        Image imgFromFile = Image.FromFile(pc.strContent);
                        // Only the path of the last image drawn is remembered; when that is a logo
                        // the path is cleared, so no file is deleted.
                        strImage = pc.PrintType == 2 ? pc.strContent : string.Empty;
                        e.Graphics.DrawImage(imgFromFile, new Point((int)pc.intX, (int)pc.intY));
                        imgFromFile.Dispose();
                    }
                    else
                    {
                        Font tmpFont = new Font(pc.font, pc.fontSize, pc.fontStyle);

                        if (!pc.AlignCenter)
                            e.Graphics.DrawString(pc.strContent, tmpFont, Brushes.Black, pc.intX , pc.intY);
                        else
                        {
                            // Centered text is measured with the page graphics and placed at half
                            // the leftover page width.
                            SizeF sizef = e.Graphics.MeasureString(pc.strContent, tmpFont);
                            e.Graphics.DrawString(pc.strContent, tmpFont, Brushes.Black, (float)((dubPagerWidth - sizef.Width) * 0.5), pc.intY);
                        }
                    }


                }
                // Deletion runs only on the final copy, when _keepQrImage is false. Errors here
                // and in drawing are logged and not rethrown.
                if (strImage != "" && !_keepQrImage)
                {
                    System.IO.File.Delete(strImage);
                }

            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("打印异常：" + ex.Message);
            }

        }

        /// <summary>
        /// Draws each entry's text in SimSun 10, shifted by dubLeft and dubTop. The first three
        /// entries are lifted by 6, 12 and 18 units, and later ones by 18.
        /// </summary>
        void GetResultIntoImage(ref Image temp, List<PrintContent> contList)
        {
            Graphics g = Graphics.FromImage(temp);
            int intInsetY = 1;
            Brush b = new SolidBrush(Color.Black);
            foreach (PrintContent pc in contList)
            {
                Font font = new Font("宋体", 10);
                g.DrawString(pc.strContent, font, b, (float)(pc.intX + dubLeft), (float)(pc.intY + dubTop - (intInsetY * 6)));

                if (intInsetY < 3)
                {
                    intInsetY++;
                }
            }
            g.Dispose();
        }

        //截取固定长度字符串（区分中英文）

        public string GetSubStr(string s, int l, string endStr)
        {

            string temp = s.Substring(0, s.Length < l + 1 ? s.Length : l + 1);

            byte[] encodedBytes = Encoding.ASCII.GetBytes(temp);

            String outStr = "";

            int count = 0;

            for (int i = 0; i < temp.Length; i++)
            {

                // Non-ASCII characters encode to '?' in ASCII, which is how two-unit characters
                // are detected here.
                if (encodedBytes[i] == '?') count += 2;

                else count += 1;

                if (count <= l - endStr.Length)

                    outStr += temp.Substring(i, 1);

                else if (count > l)

                {

                    break;

                }

            }

            if (count <= l)

            {

                outStr = temp;

                endStr = "";

            }

            outStr += endStr;

            return outStr;

        }


        /// <summary>
        ///大于字符串长度以指定长度拆分字符串
        /// </summary>
        public string[] SplitStr(string s, int l)
        {
            byte[] encodedBytes = Encoding.ASCII.GetBytes(s);   //获得字符串中字符的数量


            String outStr = "";

            int count = 0;

            String outStr1 = "";

            string[] ret = { "" };

            for (int i = 0; i < s.Length; i++)
            {

                // 粗略计算 判断 当前为 中文则加 2 个字符串 不是中文则 加1
                if (encodedBytes[i] == '?') count += 2;

                else count++;

                if (count <= l)//如果到达制定长度
                    outStr += s.Substring(i, 1);// 以制定长度截取第一个 字符串
                else if (count > l)
                {
                    outStr1 += s.Substring(i, 1);
                }
            }

            // A single-element array signals the whole string fit, which ends the loop in AddLine.
            if (outStr1.Length > 0)
            {
                ret = new string[2];
                ret[1] = outStr1;
            }
            else
            {
                ret = new string[1];
            }

            ret[0] = outStr;

            return ret;

        }

        /// <summary>
        /// 添加空行
        /// </summary>
        /// <param name="y"></param>
        private void AddEmptyLine(float y)
        {
            // Adds a single dot in a size-3 font at y, below the last content line. Because
            // contList is passed by ref and is the shared list, the dot prints with the task.
            // Failures are ignored.
            try
            {
                string strText = ".";

                float fly = y;
                double dubH = 0;
                double dubW = 0;
                int intFirstChar = GetUnderLineChar("宋体", 3, FontStyle.Regular, dubPagerWidth, out dubH, out dubW);
                strText = GetSubStr(strText, intFirstChar, "");
                AddLineList(strText, 3, FontStyle.Regular, "宋体", 0, dubH, 1, false, ref fly, ref contList);
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Disposes the document and its preview dialog and empties contList; the instance should
        /// not be used to print afterwards.
        /// </summary>
        public void Dispose()
        {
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
}
