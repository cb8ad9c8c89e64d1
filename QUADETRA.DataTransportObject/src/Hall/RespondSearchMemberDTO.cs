/*
 * Member lookup reply read through DataContract serialization: "ret" fills Ret and "discount"
 * fills Discount.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall
{
    [DataContract]
    public class RespondSearchMemberDTO
    {
        /// <summary>
        /// 会员信息
        /// </summary>
        [DataMember(Name = "ret")]
        public RetDTO Ret { get; set; }

        /// <summary>
        /// 会员折扣
        /// </summary>
        [DataMember(Name = "discount")]
        public MemberDiscountDTO Discount { get; set; }
    }
}
