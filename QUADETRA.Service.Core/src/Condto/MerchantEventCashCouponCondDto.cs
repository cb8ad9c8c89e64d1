/*
 * Data-contract filter for cash-coupon events, derived from PageCondDto, holding an id, status,
 * date window, prices, name, note and category number.
 */
using System;
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class MerchantEventCashCouponCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// The explicit Name equals the property name, so the serialized element matches a bare
        /// [DataMember].
        /// </summary>
        [DataMember(Name = "Status")]
        public string Status { get; set; }

        [DataMember]
        public DateTime Start { get; set; }

        [DataMember]
        public DateTime End { get; set; }

        [DataMember]
        public float SellPrice { get; set; }

        [DataMember]
        public float Par { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Mark { get; set; }

        [DataMember]
        public string CateNo { get; set; }

    }
}
