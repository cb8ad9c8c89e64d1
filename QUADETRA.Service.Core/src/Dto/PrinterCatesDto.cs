/*
 * Links one printer to one category by id, one row per pair.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class PrinterCatesDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Printer_id { get; set; }
        [DataMember]
        public int Cate_id { get; set; }
    }
}
