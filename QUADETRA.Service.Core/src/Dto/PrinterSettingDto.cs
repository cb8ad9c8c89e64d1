/*
 * Holds a printer's cut, goods, range and area settings as strings, keyed by Printer_id; it has no
 * Id member of its own.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class PrinterSettingDto
    {
        [DataMember]
        public int Printer_id { get; set; }
        [DataMember]
        public string Print_cut_type { get; set; }
        [DataMember]
        public string Print_goods_type { get; set; }
        [DataMember]
        public string Print_range { get; set; }
        [DataMember]
        public string Print_area { get; set; }
    }
}
