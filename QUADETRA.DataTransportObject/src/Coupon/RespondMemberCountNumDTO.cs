/*
 * Reads the JSON "member_count_num" field into VipCount, kept as a string.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Coupon
{
    [DataContract]
    public class RespondMemberCountNumDTO
    {
        [DataMember(Name = "member_count_num")]
        public string VipCount { get; set; }
    }
}
