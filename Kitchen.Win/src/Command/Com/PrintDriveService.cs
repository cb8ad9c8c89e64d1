/*
 * Prints short text slips through a Windows printer driver, and holds helpers that lay text out as
 * positioned PrintContent items. One instance is created lazily behind a lock and owns a
 * PrintDocument whose PrintPage event is wired to Print_Content in the constructor. PrintByDriver
 * stores the text in _sourceTexts and calls Print(), and the handler draws that text line by line.
 * The layout path runs GetTableStr → AddLine → SplitStr and AddLineList, passing a ref y position
 * that grows by one line height for each emitted line. GetResultIntoImage renders such a list onto
 * an image. Widths are counted in half-width units, where a non-ASCII character counts as two.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Printing;
using static Kitchen.View.UI.Datas;
using Kitchen.Win.UIHande;

namespace Kitchen.Win.Command.Com
{
    /// <summary>
    /// 用于驱动打印服务
    /// </summary>
    public class PrintDriveService
    {
        /// <summary>
        /// Guards the first creation of _instance, so that concurrent first calls to Instance build
        /// only one object and attach the PrintPage handler only once.
        /// </summary>
        private static readonly object LockObj = new object();

        private List<PrintContent> contList;

        /// <summary>
        /// Runs once, through Instance. PrintDoc is already created by its field initializer before
        /// this body runs, so the handler can be attached here.
        /// </summary>
        private PrintDriveService()
        {
            PrintDoc.PrintPage += Print_Content;
           var printerSetting= PrintDoc.PrinterSettings;
            // If the driver reports no paper sizes, its default paper size and margins are not
            // modified.
            if (printerSetting.PaperSizes.Count > 0)
            {
                //更改打印纸大小
                 var printPaperSize = printerSetting.PaperSizes[printerSetting.PaperSizes.Count - 1];
                // Takes the last size the printer lists and applies it to both the printer's and
                // the document's default page settings. The sizes come from whatever printer
                // PrintDoc targets at construction, and PrintByDriver later changes only
                // PrinterName.
                printerSetting.DefaultPageSettings.PaperSize = printPaperSize;
                 PrintDoc.DefaultPageSettings.PaperSize = printPaperSize;
                PrintDoc.DefaultPageSettings.Margins = new Margins();//设置边距为0
                PrintDoc.PrinterSettings.DefaultPageSettings.Margins = new Margins();
            }
            // Loads the configured printer name into shared UI state; TakeDishesStateCom.PrintDish
            // prints nothing while this is empty.
            UIDate.PrinterName = UIDate.SysuiData.GetPrintConfigure();
        }

        /// <summary>
        /// 根据传进的总列数来初始化取到的每一列的百分比
        /// </summary>
        public void InitWidthBl(int colCount)
        {
            // Counts outside 2..5 return early and leave intWidthBl as it was, which may still be
            // null. GetTableStr only calls this after its own 2..5 check.
            if (colCount > 5 || colCount < 2)
            {
                return;
            }
            else
            {
                // Each set of fractions sums to 1.0, and the first column takes what remains after
                // 0.15 per extra column. For example, 4 columns give 0.55 + 3 × 0.15.
                intWidthBl = new double[colCount];
                if (colCount == 2)
                {
                    intWidthBl[0] = 0.80;
                    intWidthBl[1] = 0.20;
                }
                else if (colCount == 3)
                {
                    intWidthBl[0] = 0.70;
                    intWidthBl[1] = 0.15;
                    intWidthBl[2] = 0.15;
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
                    intWidthBl[0] = 0.40;
                    intWidthBl[1] = 0.15;
                    intWidthBl[2] = 0.15;
                    intWidthBl[3] = 0.15;
                    intWidthBl[4] = 0.15;
                }
            }
        }

        /// <summary>
        /// 使用打印机驱动打印
        /// </summary>
        /// <param name="printContent">打印内容</param>
        /// <param name="printerName">打印机名字</param>
        public void PrintByDriver(string printContent, string printerName)
        {
            // Empty content, an invalid printer and any exception all end the call silently, so
            // callers cannot tell whether anything printed.
            try
            {
                if (string.IsNullOrEmpty(printContent))
                    return;

                var printerSetting = PrintDoc.PrinterSettings;
                // An empty name falls back to the PrinterName of a fresh PrintDocument, which is
                // the system default printer. The chosen name stays on the shared PrintDoc for
                // later calls.
                printerSetting.PrinterName = string.IsNullOrEmpty(printerName) ? new PrintDocument().PrinterSettings.PrinterName : printerName;//设置默认打印机

                if (!printerSetting.IsValid)
                {
                    return;
                }
                // Print_Content reads this field when Print() raises PrintPage, so it must be set
                // before that call.
                _sourceTexts = printContent;
                PrintDoc.Print();
            }
            catch (Exception ex)
            {
            }
        }

        private string _sourceTexts;
        /// <summary>
        /// Column width fractions for the current table. InitWidthBl sets them and GetTableStr
        /// indexes them by cell position.
        /// </summary>
        private double[] intWidthBl;

        private void Print_Content(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            try
            {
                // RemoveEmptyEntries drops blank lines. An empty remark line from PrintDish
                // therefore leaves no gap, and the next line moves up.
                string[] strs = _sourceTexts.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);//对换行符做操作

                // Every line except the last uses this 16-point bold font. y starts at 3 and grows
                // by 25 for each drawn row.
                System.Drawing.Font printFont = new Font("宋体", 16, System.Drawing.FontStyle.Bold);
                float topMargin = 3;
                float leftMargin = 0;

                // HasMorePages is never set, so all lines go on a single page.
                for (int i = 0; i < strs.Length; i++)
                {
                    //最后一行使用小号字体
                    if (i == strs.Length - 1)
                    {
                        // The last line switches to 10-point at x = 5. If the last line is also
                        // index 1, the wrapping rule below still applies to it.
                        printFont = new Font("宋体", 10, System.Drawing.FontStyle.Bold);
                        leftMargin = 5;
                    }
                    // Only the second line (the dish line in PrintDish's layout) is wrapped. If it
                    // is longer than 12 characters, the first 12 are drawn, then the rest indented
                    // to x = 20 on the next row. For example, a 20-character line at y = 28 gives
                    // 12 characters at 28 and 8 at 53.
                    if (i == 1 && strs[i].Length > 12)
                    {
                        e.Graphics.DrawString(strs[i].Substring(0, 12), printFont, System.Drawing.Brushes.Black, leftMargin, topMargin);
                        topMargin += 25;

                        leftMargin = 20;
                        e.Graphics.DrawString(strs[i].Substring(12, strs[i].Length - 12), printFont, System.Drawing.Brushes.Black, leftMargin, topMargin);
                        topMargin += 25;

                        // Resetting to 5, not 0, means every line after a wrapped second line is
                        // drawn at x = 5.
                        leftMargin = 5;
                    }
                    else
                    {
                        e.Graphics.DrawString(strs[i], printFont, System.Drawing.Brushes.Black, leftMargin, topMargin);
                        topMargin += 25;
                    }

                }
            }
            catch (Exception)
            {
            }
        }
  
        /// <summary>
        /// 换行(参数化，使其更具有操作性)
        /// </summary>
        private List<PrintContent> AddLine(int linelen, string text, int size, System.Drawing.FontStyle fs,string strFont, double flLineHeight, bool bolCenter, double dubCharWidth, ref float fly)
        {
            var contList = new List<PrintContent>();
            // Length here is the Encoding.Default byte count, while SplitStr counts ASCII as one
            // and everything else as two. The text stays whole when the byte count is within
            // linelen.
            var intTextCount = GetLineCharCount(text);
            if (intTextCount <= linelen)//未超过 则打印剩余部分
            {
                // Only text that fits on one line honours bolCenter. Wrapped lines are always
                // added uncentred, all at x = 0.
                AddLineList(text, size, fs, strFont, 0, flLineHeight, 1, bolCenter, ref fly, ref contList);
            }
            else
            {
                // Splits off one line of at most linelen units, then keeps splitting the remainder
                // until SplitStr returns a single element. For example, 25 ASCII characters with
                // linelen 10 give lines of 10, 10 and 5, and fly advances by three line heights.
                string[] s = SplitStr(text, linelen);
                string strTemp = s[1];
                int listCount = s.Length;
                AddLineList(s[0], size, fs, strFont, 0, flLineHeight, 1, false, ref fly, ref contList);
                while (listCount > 1)
                {
                    string[] sTemp = SplitStr(strTemp, linelen);
                    AddLineList(sTemp[0], size, fs, strFont, 0, flLineHeight, 1, false, ref fly, ref contList);
                    listCount = sTemp.Length;
                    if (listCount > 1)
                    {
                        strTemp = sTemp[1];
                    }
                }
            }
            return contList;
        }

        /// <summary>
        /// 换行
        /// </summary>
        private void AddLineList(string strText, int size, System.Drawing.FontStyle fs, string strFont, float flX, double lineHeight,int intPrintType,bool align, ref float fly, ref List<PrintContent> lstContent)
        {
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

            // Each call records the text at the current fly and then moves fly down one line, so
            // consecutive calls stack lines. Callers step fly back when the next item should share
            // the row.
            fly += (float)lineHeight;
        }

        /// <summary>
        /// 表格打印换行处理
        /// </summary>
        private List<PrintContent> GetTableStr(int linelen, string text, int size, System.Drawing.FontStyle fs,string strFont, double flLineHeight, double dubCharWidth,ref float fly)
        {
            var contList = new   List<PrintContent>();
            // Empty cells are dropped before counting, so "a<|><|>b" counts as two cells.
            string[] Strlist = text.Split(new string[] { "<|>" }, StringSplitOptions.RemoveEmptyEntries);  //分割数组
            // More than 5 cells, or fewer than 2, is not treated as a table. The separators become
            // spaces and the text wraps as plain text.
            if (Strlist.Length > 5 || Strlist.Length < 2)//数组过多则为非表格
            {
                text = text.Replace("<|>", "    ");
                contList.AddRange( AddLine(linelen, text, size, fs, strFont, flLineHeight, false, dubPagerWidth, ref fly));;
                return contList;
            }
            var s = Strlist[0];//获得菜名和单位

            InitWidthBl(Strlist.Length);//先获得内容列数，然后获得每一列所占的百分比
            // First column width, in the same units as dubPagerWidth. For example, 3 cells on a
            // 200-wide page give 140 for the name and 30 for each other cell.
            double dubWidth = dubPagerWidth * intWidthBl[0];//获得菜名所占宽度

            var ll = GetLineCharCount(Strlist[0]);//计算打印该内容的字数
            double dubhigh, charWidth;
            // charCount is the number of half-width units that fit in the first column. It is
            // compared with ll below to decide whether the other cells can share the name's row.
            var charCount = GetLineChar(strFont, size, fs, dubWidth, out dubhigh, out charWidth); //当主要内容超出换行时，获得菜名长度

            // The name is wrapped against linelen, which covers the full line rather than the
            // first column. Each emitted row advances fly.
            contList.AddRange(AddLine(linelen, Strlist[0], size, fs, strFont, flLineHeight, false, dubPagerWidth, ref fly));

            if (ll <= charCount)//没换行则减去前面换行加出来的行高
            {
                // When the name fits the first column, fly steps back one line so the other cells
                // land on the name's last row. Otherwise they go on the row below it, even if the
                // name took only one row.
                fly = fly - (float)flLineHeight;
            }

            // posX starts at the first column's right edge and grows by each cell's share. With 3
            // cells on width 200, the cells are placed at x = 140 and x = 170.
            float posX = (float)dubWidth;//主要内容后的行数位置
            for (int i = 1; i < Strlist.Length; i++)
            {
                AddLineList(Strlist[i].Trim(), size, fs, strFont, posX, flLineHeight, 1, false, ref fly, ref contList);
                posX += (float)(dubPagerWidth * intWidthBl[i]);

                if (i < Strlist.Length - 1)//下列内容不换行
                {
                    
                    // Every cell except the last steps fly back. A row whose name fits therefore
                    // advances fly by exactly one line height in total.
                    fly -= (float)flLineHeight;
                }
            }
            return contList;
        }

        /// <summary>
        /// 获得打印内容长度
        /// </summary>
        private int GetLineCharCount(string strList)
        {
            // The result depends on the platform's default encoding, so one character may count as
            // more than one unit.
            return Encoding.Default.GetByteCount(strList);
        }

        /// <summary>
        /// 获得横线能够打印的字符个数
        /// </summary>
        /// <returns></returns>
        private int GetUnderLineChar(string strFont, int fontSize, System.Drawing.FontStyle fs, double dubTestWidth, out double dubHeight, out double dubCharWidth)
        {

            FontFamily ff = new FontFamily(strFont);
            Font drawFont = new Font(ff, fontSize, fs);

            string strTestChar = "-";
            dubCharWidth = 8.888;
            dubHeight = 16.666;
            // Graphics.FromHwnd(IntPtr.Zero) gives a screen context, so measurements are in screen
            // pixels, not printer units. The starting values above are overwritten by the
            // measurement.
            using (var g = Graphics.FromHwnd(IntPtr.Zero))
            {
                var SizeTest = g.MeasureString(strTestChar, drawFont, int.MaxValue, StringFormat.GenericTypographic);
                dubCharWidth = SizeTest.Width;
                dubHeight = SizeTest.Height + 2;
            }

            // Returns how many dashes fit in the width. For example, width 200 with a 6.5-wide
            // dash gives floor(30.7) = 30. The height out value is the measured height plus 2.
            return (int)Math.Floor(dubTestWidth / dubCharWidth);
        }

        /// <summary>
        /// 获得打印字符宽度
        /// </summary>
        private int GetLineChar(string strFont, int fontSize, System.Drawing.FontStyle fs, double dubTestWidth, out double dubHeight, out double dubCharWidth)
        {
            FontFamily ff = new FontFamily(strFont);
            Font drawFont = new Font(ff, fontSize, fs);

            string strTestChar = "测";
            dubCharWidth = 16.666;
            dubHeight = 19.01;
            using (var g = Graphics.FromHwnd(IntPtr.Zero))
            {
                var SizeTest = g.MeasureString(strTestChar, drawFont, int.MaxValue, StringFormat.GenericTypographic);
                dubCharWidth = SizeTest.Width;
                dubHeight = SizeTest.Height + 2;
            }
            // The test character is one wide character, so doubling the count converts it to
            // half-width units that match SplitStr. For example, width 140 with a 14-wide
            // character gives 10 × 2 = 20.
            return (int)Math.Floor(dubTestWidth / dubCharWidth) * 2;
        }

        /// <summary>
        /// 获得宽度所能打印的字符个数
        /// </summary>
        private int GetLineCharByWidth(string strFont, int fontSize, System.Drawing.FontStyle fs, double dubWidth)
        {
            Font drawFont = new Font(strFont, fontSize, fs);
            double dubOneTextWidth = 16.0;
            using (var g = Graphics.FromHwnd(IntPtr.Zero))
            {
                dubOneTextWidth = g.MeasureString("测", drawFont).Width;
            }
            // dubWidth is taken in millimetres and scaled to pixels by dubPexDw. For example, 58
            // mm × 3.78 ≈ 219.2 px; with a 16-px character, floor(13.7) = 13, doubled to 26. This
            // measures with the default StringFormat, unlike GetLineChar.
            return (int)Math.Floor((dubPexDw * dubWidth) / dubOneTextWidth) * 2;
        }

        /// <summary>
        /// 转化图片
        /// </summary>
        /// <param name="temp">实体图片对象</param>
        /// <param name="contList">打印内容符合实体</param>
        private void GetResultIntoImage(ref System.Drawing.Image temp, List<PrintContent> contList)
        {
            var g = Graphics.FromImage(temp);
            int aligstep = 1;
            int printcout = 0;
            var brush = new SolidBrush(System.Drawing.Color.Black);
            foreach (var cont in contList)
            {
                // Every item is drawn in the same 10-point font; the font name, size and style
                // stored on each PrintContent are not applied here.
                var font = new Font("宋体", 10);
                printcout++;
                // Items shift right by dubLeft and down by dubTop, then up by 6 × aligstep: 6 for
                // the first item, 12 for the second and 18 for every item after that.
                g.DrawString(cont.strContent, font, brush, (float)(cont.intX + this.dubLeft), (float)(cont.intY + this.dubTop - aligstep * 6));
                if (aligstep < 3)
                {
                    aligstep++;
                }
            }
            g.Dispose();
        }

        /// <summary>
        /// 获取特定长度字符串
        /// </summary>
        public string GetSubStr(string s, int l, string endStr)
        {
            // Only the first l + 1 characters are examined, which is enough to tell whether the
            // string is wider than l.
            string temp = s.Substring(0, s.Length < l + 1 ? s.Length : l + 1);
            // ASCII encoding turns each non-ASCII character into 63 ('?'), so 63 marks a
            // double-width character. A literal question mark also counts as two.
            byte[] encoding = Encoding.ASCII.GetBytes(temp);
            string tempResult = "";

            int lenTemp = 0;
            for (int i = 0; i < temp.Length; i++)
            {
                if (encoding[i] == 63)
                    lenTemp += 2;
                else
                {
                    lenTemp += 1;
                }
                //当循环读取字符串大于0&小于（设定宽度减去补充值长度）的时候，将取的的加到返回值里面，当大于设定宽度的时候，终止循环
                if (lenTemp <= l - endStr.Length)
                    tempResult += temp.Substring(i, 1);
                else
                {
                    if (lenTemp > l)
                        break;
                }
            }
            // If everything examined fits in l, the input comes back untruncated and without
            // endStr. For example, with l = 5 and endStr "..", "abc" stays "abc". "abcdefgh" gives
            // "abc.." because only characters up to width 3 are kept.
            if (lenTemp <= l)
            {
                tempResult = temp;
                endStr = "";
            }
            tempResult += endStr;
            return tempResult;

        }

        /// <summary>
        /// 字符串截取
        /// </summary>
        /// <param name="s">被截取字符串</param>
        /// <param name="l">以半角计每行长度</param>
        /// <returns></returns>
        public string[] SplitStr(string s, int l)
        {
            // Uses the same width rule as GetSubStr: code 63 counts two and every other character
            // counts one.
            byte[] encoding = Encoding.ASCII.GetBytes(s);
            string strList = "";
            int lenTemp = 0;
            string strRemain = "";
            for (int i = 0; i < s.Length; i++)
            {
                if (encoding[i] == 63)
                    lenTemp += 2;
                else
                {
                    lenTemp += 1;
                }
                //当循环读取字符串大于0&小于（设定宽度减去补充值长度）的时候，将取的的加到返回值里面，当大于设定宽度的时候，终止循环
                if (lenTemp <= l)
                    strList += s.Substring(i, 1);
                else if (lenTemp > l)
                {
                    // lenTemp only grows, so after the first overflow every later character goes
                    // to the remainder. For example, "ab中c" with l = 3 gives "ab" and "中c".
                    strRemain += s.Substring(i, 1);
                }
            }

            string[] arrList = null;

            // Returns one element when everything fits and two when there is a remainder; AddLine
            // loops on this length.
            if (strRemain.Length > 0)
            {
                arrList = new string[2];
                arrList[1] = strRemain;
            }
            else
            {
                arrList = new string[1];
            }

            arrList[0] = strList;
            return arrList;
        }



        /// <summary>
        /// Double-checked creation. The outer check skips the lock once the instance exists; the
        /// inner check stops a second construction when two threads pass the outer check together.
        /// </summary>
        public static PrintDriveService Instance
        {
            get
            {

                if (_instance == null)
                {
                    lock (LockObj)
                    {
                        if (_instance == null)
                        {
                            _instance = new PrintDriveService();
                        }
                    }
                }
                return _instance;
            }
        }

        //单例
        private static PrintDriveService _instance;

        /// <summary>
        /// Shared by every caller. The printer name and page settings applied to it persist between
        /// PrintByDriver calls.
        /// </summary>
        public PrintDocument PrintDoc = new PrintDocument();

        private Dictionary<double, double> dicWidth = new Dictionary<double, double>();
        //纸宽默认
        private double dubWidth = 58;
        //mm转化像素参数
        private double dubPexDw = 3.78;

        //横向偏移像素参数
        private double dubPix = 3.51;

        //纵向偏移像素点
        private double dubTop = 10;

        //横向偏移像素点
        private double dubLeft = 45;

        /// <summary>
        /// 矫正后的纸宽
        /// </summary>
        private double dubPagerWidth = 0;

        /// <summary>
        /// 默认长度(没有多大用)
        /// </summary>
        private double dubPagerHeight = 0;

        /// <summary>
        /// 开台牌打印(没有多大用)
        /// </summary>
        private bool bolTagPrint=false;
    }
}
