/*
 * Declares two data-contract classes for recharge-record queries. MemberRechargeRecordCondDto
 * derives from PageCondDto and carries record fields. MemberRechargeRecordCSCondDto stands alone
 * with a member id, a Types string and its own paging numbers. Unset int and decimal members
 * arrive as 0, and unset strings as null.
 */
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class MemberRechargeRecordCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int MemberId { get; set; }

        [DataMember]
        public int StaffId { get; set; }

        [DataMember]
        public string PayType { get; set; }

        [DataMember]
        public int IsDone { get; set; }

        [DataMember]
        public int CustomId { get; set; }

        [DataMember]
        public decimal Value { get; set; }

        [DataMember]
        public int Created { get; set; }

        [DataMember]
        public decimal Balance { get; set; }

        [DataMember]
        public string Mark { get; set; }
    }

    [DataContract]
    public class MemberRechargeRecordCSCondDto
    {
        [DataMember]
        public int MemberId { get; set; }

        [DataMember]
        public string Types { get; set; }

        /// <summary>
        /// PageIndex and PageSize are declared here because this class has no PageCondDto base.
        /// </summary>
        [DataMember]
        public int PageIndex { get; set; }

        [DataMember]
        public int PageSize { get; set; }
    }
}
