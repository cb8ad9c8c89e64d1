/*
 * Data-contract filter for discount events, derived from PageCondDto, carrying event, range, point
 * and rate values.
 */
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class MerchantEventDiscountCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int EventId { get; set; }

        [DataMember]
        public int GoodsRange { get; set; }

        [DataMember]
        public int EvenRange { get; set; }

        /// <summary>
        /// JoinPoint and IsMemberDiscount use sbyte, which holds -128 to 127 and is 0 when not
        /// sent.
        /// </summary>
        [DataMember]
        public sbyte JoinPoint { get; set; }

        [DataMember]
        public float Value { get; set; }

        [DataMember]
        public float OnlineValue { get; set; }

        [DataMember]
        public float OfflineValue { get; set; }

        [DataMember]
        public sbyte IsMemberDiscount { get; set; }
    }
}
