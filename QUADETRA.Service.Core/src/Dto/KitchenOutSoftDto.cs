/*
 * Holds the send result for a kitchen output endpoint, with the same fields as the send-log DTOs
 * minus Created. Serialization follows alphabetical order, so the different declaration order does
 * not change the wire layout.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class KitchenOutSoftDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Device_sid { get; set; }
        [DataMember]
        public string Ip { get; set; }
        /// <summary>
        /// Is_suc and Soft_type are ints and default to 0 when absent from incoming data.
        /// </summary>
        [DataMember]
        public int Is_suc { get; set; }
        [DataMember]
        public string Msgs { get; set; }
        [DataMember]
        public string Port { get; set; }
        [DataMember]
        public string Error_info { get; set; }
        [DataMember]
        public int Soft_type { get; set; }
    }
}
