/*
 * Prints one label on a TSC printer through native calls into TSCLIB.dll, which must be loadable
 * at run time. PrintText opens the named printer, sets the label size, clears the image buffer,
 * and draws each text item with a Windows font. It then prints the label and closes the port in
 * finally, even when a call throws.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

namespace MiviDor.Printer
{
    /// <summary>
    /// TSC标签打印机：通过打印机驱动附带的 TSCLIB.dll 把排好版的内容打成一张标签
    /// </summary>
    public static class TSCPrint
    {
        /// <summary>
        /// Each import binds to the library export of the same name; strings are marshalled with
        /// the default ANSI character set.
        /// </summary>
        [DllImport("TSCLIB.dll", EntryPoint = "openport")]
        private static extern int openport(string printerName);

        [DllImport("TSCLIB.dll", EntryPoint = "setup")]
        private static extern int setup(string width, string height, string speed, string density, string sensor, string vertical, string offset);

        [DllImport("TSCLIB.dll", EntryPoint = "clearbuffer")]
        private static extern int clearbuffer();

        [DllImport("TSCLIB.dll", EntryPoint = "windowsfont")]
        private static extern int windowsfont(int x, int y, int fontheight, int rotation, int fontstyle, int fontunderline, string szFaceName, string content);

        [DllImport("TSCLIB.dll", EntryPoint = "printlabel")]
        private static extern int printlabel(string set, string copy);

        [DllImport("TSCLIB.dll", EntryPoint = "closeport")]
        private static extern int closeport();

        /// <summary>
        /// 打印一张标签
        /// </summary>
        /// <param name="printerName">打印机名称</param>
        /// <param name="contents">排版内容，坐标为百分之一英寸，字号为磅</param>
        /// <param name="width">标签宽(毫米)</param>
        /// <param name="height">标签高(毫米)</param>
        public static void PrintText(string printerName, List<PrintContent> contents, string width, string height)
        {
            openport(printerName);
            try
            {
                // Width and height are passed to the library as given. The remaining arguments
                // fill the speed, density, sensor, vertical and offset parameters in that order.
                setup(width, height, "4", "8", "0", "2", "0");
                clearbuffer();
                // Example: intX 100 (one inch) becomes 203 dots, and a 10-point font becomes 28
                // dots high. Bold maps to style 2 and any other style to 0, and an empty font name
                // falls back to 宋体.
                foreach (var content in contents)
                {
                    // 203dpi：百分之一英寸约2.03点，1磅约2.82点
                    windowsfont((int)(content.intX * 2.03f), (int)(content.intY * 2.03f), (int)(content.fontSize * 2.82f), 0,
                        content.fontStyle == FontStyle.Bold ? 2 : 0, 0, string.IsNullOrEmpty(content.font) ? "宋体" : content.font, content.strContent);
                }
                // One set and one copy per call.
                printlabel("1", "1");
            }
            finally
            {
                // Closing in finally frees the port for the next label even when drawing throws.
                closeport();
            }
        }
    }
}
