/*
 * Defines a cash-coupon event: its status, validity window from Start to End, selling price and
 * Par, name, note and category number.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class MerchantEventCashCouponDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public DateTime Start { get; set; }
        [DataMember]
        public DateTime End { get; set; }
        /// <summary>
        /// Sell_price and Par are float, while member and recharge amounts use decimal, so
        /// converting between them needs an explicit cast.
        /// </summary>
        [DataMember]
        public float Sell_price { get; set; }
        [DataMember]
        public float Par { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string  Mark { get; set; }
        [DataMember]
        public string Cate_no { get; set; }
    }
}
