/*
 * Data-contract filter for seckill goods, derived from PageCondDto. It pairs an event and a goods
 * item with a kind, a decimal Value, and Total and Number counts.
 */
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class MerchantEventSeckillGoodsCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int EventId { get; set; }

        [DataMember]
        public int GoodsId { get; set; }

        [DataMember]
        public int KindsId { get; set; }

        [DataMember]
        public decimal Value { get; set; }

        [DataMember]
        public int Total { get; set; }

        [DataMember]
        public int Number { get; set; }
    }
}
