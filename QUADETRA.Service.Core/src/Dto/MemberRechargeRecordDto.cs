/*
 * Records one recharge of a member's stored value: the member and staff involved, the payment
 * type, the amount and the resulting balance. MemberRechargeRecordExDto extends it with an
 * operator name and a final price.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class MemberRechargeRecordDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Member_id { get; set; }
        [DataMember]
        public int Staff_id { get; set; }
        [DataMember]
        public string Pay_type { get; set; }
        [DataMember]
        public int Is_done { get; set; }
        [DataMember]
        public int Custom_id { get; set; }
        [DataMember]
        public decimal Value { get; set; }
        /// <summary>
        /// AfterValue and Balance are separate decimals; this class does not compute either from
        /// Value.
        /// </summary>
        [DataMember]
        public decimal AfterValue { get; set; }
        [DataMember]
        public int Created { get; set; }
        [DataMember]
        public decimal Balance { get; set; }
        [DataMember]
        public string Mark { get; set; }
        /// <summary>
        /// Lacks [DataMember], so data-contract serialization omits it, including from the derived
        /// MemberRechargeRecordExDto.
        /// </summary>
        public string RechargeId { get; set; }
    }

    [DataContract]
    public class MemberRechargeRecordExDto : MemberRechargeRecordDto
    {
        [DataMember]
        public string OperatorName { get; set; }
        [DataMember]
        public decimal FinalPrice { get; set; }
    }
}
