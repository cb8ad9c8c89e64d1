/*
 * Two record shapes built around a coupon event. MerchantEventCashCouponRecordDto links an
 * Event_id to an Order_id and an optional Server_id, with quantity, prices, Vcode and timestamps.
 * CustomCashCouponRecord repeats a few of those fields and adds Cate_no.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class MerchantEventCashCouponRecordDto
    {
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// Nullable, so a record need not be tied to a Server_id; the other ids are plain ints and
        /// default to 0.
        /// </summary>
        [DataMember]
        public int? Server_id { get; set; }
        [DataMember]
        public int  Event_id { get; set; }
        [DataMember]
        public int Order_id { get; set; }
        [DataMember]
        public float Par { get; set; }
        [DataMember]
        public float Sell_price { get; set; }
        [DataMember]
        public int Number { get; set; }
        [DataMember]
        public float Discount_price { get; set; }

        [DataMember]
        public int Active { get; set; }

        [DataMember]
        public string Vcode { get; set; }
        [DataMember]
        public int Created { get; set; }
        [DataMember]
        public int Updated { get; set; }
        [DataMember]
        public string Mark { get; set; }

        /// <summary>
        /// Outside the contract: without [DataMember] it is not serialized.
        /// </summary>
        public string Name { get; set; }
    }
    /// <summary>
    /// Unlike the other classes here it has no [DataContract], and Name is its one property without
    /// [DataMember].
    /// </summary>
    public class CustomCashCouponRecord
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Event_id { get; set; }
        [DataMember]
        public float Sell_price { get; set; }
        [DataMember]
        public int Number { get; set; }
        public string Name { get; set; }
        [DataMember]
        public string Cate_no { get; set; }
        [DataMember]
        public float  Par { get; set; }
    }
}
