/*
 * Request for sending vouchers, carrying the target ("to"), voucher id, mobile, member type and
 * its value, a to-member flag and a member level. Each is named through a SerializerJosn
 * attribute, and ToMember is the only field that is not a string.
 */
using System.Runtime.Serialization;
using LorveZo.DataTransportObject.PagingModel;

namespace LorveZo.DataTransportObject.Coupon
{
    [DataContract]
    public class RequestSendCouponDTO
    {
        [SerializerJosn("to", true)]
        public string To { get; set; }
        [SerializerJosn("voucher_id", true)]
        public string VoucherID { get; set; }
        [SerializerJosn("mobile", true)]
        public string Mobile { get; set; }
        [SerializerJosn("member_type", true)]
        public string MemberType { get; set; }
        [SerializerJosn("member_type_value", true)]
        public string MemberTypeValue { get; set; }
        [SerializerJosn("to_member", true)]
        public bool ToMember { get; set; }
        [SerializerJosn("member_level", true)]
        public string MemberLevel { get; set; }
    }
}
