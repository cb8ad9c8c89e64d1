/*
 * Data-contract filter for seckill event settings, derived from PageCondDto, with an event id, a
 * store type string, Outtime and a member-discount flag.
 */
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class MerchantEventSeckillSettingsCondDto : PageCondDto
    {    
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int EventId { get; set; }

        [DataMember]
        public string StoreType { get; set; }

        [DataMember]
        public int Outtime { get; set; }

        [DataMember]
        public sbyte IsMemberDiscount { get; set; }
    }
}
