/*
 * Data contract describing a voucher: owner user id, name, validity window as two DateTimes,
 * consume times, rule and cash type strings with their decimal values, count and URL.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class VouchersDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int User_id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public DateTime Start_time { get; set; }

        [DataMember]
        public DateTime End_time { get; set; }

        [DataMember]
        public int Consume_times { get; set; }

        /// <summary>
        /// The rule, cash and voucher types are free strings, and each value has its own decimal
        /// member. This type does not tie a type string to the value it uses.
        /// </summary>
        [DataMember]
        public string Coupon_rule_type { get; set; }

        [DataMember]
        public decimal Coupon_discount_value { get; set; }

        [DataMember]
        public string Coupon_cash_type { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public decimal Coupon_cash_value { get; set; }

        [DataMember]
        public int Count { get; set; }

        [DataMember]
        public string Url { get; set; }
    }
}
