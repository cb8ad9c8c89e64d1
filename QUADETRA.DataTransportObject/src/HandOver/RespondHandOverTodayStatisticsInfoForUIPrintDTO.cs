/*
 * Holds seven on/off flags, one per statistics section, keyed like the log information sections. A
 * single "nonoperating" flag stands where the log information has separate income and expenditure
 * sections. A flag that is never set stays false.
 */
namespace LorveZo.DataTransportObject.HandOver
{
    using System.Runtime.Serialization;

    public class RespondHandOverTodayStatisticsInfoForUIPrintDTO
    {
        [DataMember(Name = "confluence")]
        public bool Confluence { get; set; }

        [DataMember(Name = "debt")]
        public bool Debt { get; set; }

        [DataMember(Name = "deposit")]
        public bool Deposit { get; set; }

        [DataMember(Name = "front_business")]
        public bool FrontBusiness { get; set; }

        [DataMember(Name = "member_recharge")]
        public bool MemberRecharge { get; set; }

        [DataMember(Name = "nonoperating")]
        public bool Nonoperating { get; set; }

        [DataMember(Name = "refund")]
        public bool Refund { get; set; }
    }
}
