/*
 * Plain data holder for one positioned piece of print output: its text, font name, size and style,
 * x and y position, a print type and a centering flag.
 */
using System.Drawing;

namespace Kitchen.Win.Command.Com
{
    public class PrintContent
    {
        public int fontSize { get; set; }

        public FontStyle fontStyle { get; set; }

        public string strContent { get; set; }

        public float intX { get; set; }

        public string font { get; set; }

        public float intY { get; set; }

        /// <summary>
        /// 0空行，1文本，2表格
        /// </summary>
        public int PrintType { get; set; }

        public bool AlignCenter { get; set; }
    }
}
