/*
 * Describes a merchant's configuration as a data contract: identity and location, payment and
 * online-ordering switches, logo and QR fields, takeaway and lunchbox pricing, and point and order
 * limits. MerchantForCheckout repeats ten of those members with the same names and types, so its
 * values can be filled member by member from a MerchantsDto.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// Has no [DataContract] attribute, unlike MerchantsDto, even though each property carries
    /// [DataMember].
    /// </summary>
    public class MerchantForCheckout
    {
        [DataMember]
         public int Open_member_password { get; set; }
        [DataMember]
        public decimal Point_cost { get; set; }
        [DataMember]
        public decimal Order_min_amount { get; set; }
        [DataMember]
        public decimal Order_max_pre { get; set; }
        /// <summary>
        /// Lunchbox_Fee_Type is an int code and Lunchbox_Pre_Fee a decimal amount; this class does
        /// not relate the two.
        /// </summary>
        [DataMember]
        public int Lunchbox_Fee_Type { get; set; }
        [DataMember]
        public decimal Lunchbox_Pre_Fee { get; set; }
        [DataMember]
        public decimal Distribution_Price { get; set; }
        /// <summary>
        /// The three takeaway prices are separate decimals with no ordering enforced between them.
        /// </summary>
        [DataMember]
        public decimal Takeaway_price { get; set; }
        [DataMember]
        public decimal Allow_takeaway_price { get; set; }
        [DataMember]
        public decimal Free_takeaway_price { get; set; }
    }
    [DataContract]
    public class MerchantsDto
    {
         [DataMember]
         public int Id { get; set; }
         [DataMember]
         public int User_id { get; set; }
         [DataMember]
         public string Name { get; set; }
         [DataMember]
         public int Ticket { get; set; }
         /// <summary>
         /// An int, while Crevertion_earnest_ratio below is a decimal, so only that one can hold a
         /// fractional ratio.
         /// </summary>
         [DataMember]
         public int  Takeway_earnest_ratio { get; set; }
         [DataMember]
         public decimal Crevertion_earnest_ratio { get; set; }
         [DataMember]
         public string Pay_seller_email { get; set; }
         [DataMember]
         public string Pay_partner { get; set; }
         [DataMember]
         public string Pay_key { get; set; }
         /// <summary>
         /// This and the other on/off settings, such as Is_open_alipay and Order_audit, are ints
         /// rather than bools, so serialized values other than 0 or 1 pass through unchanged.
         /// </summary>
         [DataMember]
         public int Pay_is_open { get; set; }
         [DataMember]
         public int Industry_id { get; set; }
         [DataMember]
         public int Is_yd { get; set; }
         [DataMember]
         public int Is_wm { get; set; }
         [DataMember]
         public string Count_unit { get; set; }
         [DataMember]
         public string Count_type { get; set; }
         [DataMember]
         public string Logo { get; set; }
         [DataMember]
         public string Logo_key { get; set; }
         [DataMember]
         public int Is_free { get; set; }
         /// <summary>
         /// Created and Updated are ints, not DateTime.
         /// </summary>
         [DataMember]
         public int Created { get; set; }
         [DataMember]
         public int Updated { get; set; }
         [DataMember]
         public string Sn_type { get; set; }
         [DataMember]
         public decimal Takeaway_price { get; set; }
         [DataMember]
         public decimal Allow_takeaway_price { get; set; }
         [DataMember]
         public decimal Free_takeaway_price { get; set; }
         [DataMember]
         public int Open_member_password { get; set; }
         [DataMember]
         public string Pad_order_type { get; set; }
         [DataMember]
         public int Is_open_alipay { get; set; }
         [DataMember]
         public int Is_open_wxpay { get; set; }
         [DataMember]
         public int Is_open_yee_wxpay { get; set; }
         [DataMember]
         public int Takeaway_audit { get; set; }
         [DataMember]
         public int Order_audit { get; set; }
         [DataMember]
         public int Open_point { get; set; }
         /// <summary>
         /// Province_id, City_id and Distric_id are separate ints; this class does not check that
         /// they agree.
         /// </summary>
         [DataMember]
         public int Province_id { get; set; }
         [DataMember]
         public int City_id { get; set; }
         [DataMember]
         public int Distric_id { get; set; }
         [DataMember]
         public string Address { get; set; }
         [DataMember]
         public string Custom_name { get; set; }
         [DataMember]
         public string Qr_ticket { get; set; }
         [DataMember]
         public string Qr_url { get; set; }
         [DataMember]
         public string Mei_takeaway_token { get; set; }
         [DataMember]
         public int Lunchbox_Fee_Type { get; set; }
         [DataMember]
         public decimal Lunchbox_Pre_Fee { get; set; }
         [DataMember]
         public decimal Distribution_Price { get; set; }
         [DataMember]
         public int On_off { get; set; }
         /// <summary>
         /// Point_cost, Order_min_amount and Order_max_pre also appear in MerchantForCheckout with
         /// the same types.
         /// </summary>
         [DataMember]
         public decimal Point_cost { get; set; }
         [DataMember]
         public decimal Order_min_amount { get; set; }
         [DataMember]
         public decimal Order_max_pre { get; set; }
    }
}
