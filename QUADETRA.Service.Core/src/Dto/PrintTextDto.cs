/*
 * Holds print content for one order aimed at an Ip, with an Is_done flag, an int Created stamp,
 * and Use and Print_type strings. Print_type is a string here but an int on PrinterTaskDto.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class PrintTextDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Order_id { get; set; }
        [DataMember]
        public string Ip { get; set; }
        [DataMember]
        public string Content { get; set; }
        [DataMember]
        public int Is_done { get; set; }
        [DataMember]
        public int Created { get; set; }
        [DataMember]
        public string Use { get; set; }
        [DataMember]
        public string Print_type { get; set; }
    }
}
