/*
 * Data-contract filter for cash-coupon record entries, derived from PageCondDto. Every member
 * except Id sets an explicit Name identical to its property, so wire names and property names
 * match throughout.
 */
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class MerchantEventCashCouponRecordCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember(Name = "ServerId")]
        public int ServerId { get; set; }

        [DataMember(Name = "EventId")]
        public int EventId { get; set; }

        [DataMember(Name = "OrderId")]
        public int OrderId { get; set; }

        [DataMember(Name = "Par")]
        public float Par { get; set; }

        [DataMember(Name = "SellPrice")]
        public float SellPrice { get; set; }

        [DataMember(Name = "Number")]
        public int Number { get; set; }

        [DataMember(Name = "DiscountPrice")]
        public float DiscountPrice { get; set; }

        [DataMember(Name = "Active")]
        public int Active { get; set; }

        [DataMember(Name = "Vcode")]
        public string Vcode { get; set; }

        /// <summary>
        /// Created and Updated are plain ints rather than DateTime, so the caller decides how any
        /// time value is encoded in them.
        /// </summary>
        [DataMember(Name = "Created")]
        public int Created { get; set; }

        [DataMember(Name = "Updated")]
        public int Updated { get; set; }

        [DataMember(Name = "Mark")]
        public string Mark { get; set; }
    }
}
