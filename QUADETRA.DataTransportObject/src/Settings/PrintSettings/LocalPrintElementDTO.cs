/*
 * Holds print choices for the UI. The constructor gives LocalPrint an empty list so callers can
 * add to it at once, while the two name strings start null.
 */
using System.Collections.Generic;

namespace LorveZo.DataTransportObject.Settings.PrintSettings
{
    /// <summary>
    /// 打印元素
    /// </summary>
    public class LocalPrintElementDTO
    {
        public LocalPrintElementDTO() {

            this.LocalPrint = new List<string>();
        }

        public List<string> LocalPrint { get; set; }
        public string CurSelectPrintName { get; set; }
        public string CurrentBrand { get; set; }
    }
}
