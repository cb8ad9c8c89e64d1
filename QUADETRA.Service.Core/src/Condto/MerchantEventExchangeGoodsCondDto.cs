/*
 * Data-contract filter for goods-exchange events, derived from PageCondDto. Every member but Id
 * gives an explicit Name equal to its property name, so serialized names match the properties.
 */
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class MerchantEventExchangeGoodsCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember(Name = "EventId")]
        public int EventId { get; set; }

        [DataMember(Name = "GoodsId")]
        public int GoodsId { get; set; }

        [DataMember(Name = "Value")]
        public int Value { get; set; }

        [DataMember(Name = "Total")]
        public int Total { get; set; }

        [DataMember(Name = "Number")]
        public int Number { get; set; }
    }
}
