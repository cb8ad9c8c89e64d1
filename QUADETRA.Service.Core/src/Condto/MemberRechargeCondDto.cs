/*
 * A standalone, non-paged DataContract that carries a Value for a MemberId, together with a
 * StaffId and From, PayType and Mark strings.
 */
using System.Runtime.Serialization;
namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class MemberRechargeCondDto
    {
        /// <summary>
        /// Value is a double, not a decimal, so a figure like 0.1 is stored only approximately, and
        /// converting it to decimal rounds.
        /// </summary>
        [DataMember]
        public double Value { get; set; }
        [DataMember]
        public int MemberId { get; set; }
        [DataMember]
        public int StaffId { get; set; }
        [DataMember]
        public string From { get; set; }
        [DataMember]
        public string PayType { get; set; }
        [DataMember]
        public string Mark { get; set; }
    }
}
