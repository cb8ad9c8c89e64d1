/*
 * Data-contract filter for network printers, derived from PageCondDto, holding an IP string,
 * category id, Times count, active flag, server id and print type.
 */
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class NetPrinterCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Ip { get; set; }

        /// <summary>
        /// CategoryId is a string, unlike the int ids, so it can carry non-numeric values.
        /// </summary>
        [DataMember]
        public string CategoryId { get; set; }

        [DataMember]
        public int Times { get; set; }

        [DataMember]
        public sbyte Active { get; set; }

        [DataMember]
        public int ServerId { get; set; }

        [DataMember]
        public string PrintType { get; set; }
    }
}
