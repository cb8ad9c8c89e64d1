/*
 * Links one printer to one goods item by id, one row per pair.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class PrinterGoodsDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Printer_id { get; set; }
        [DataMember]
        public int Goods_id { get; set; }
    }
}
