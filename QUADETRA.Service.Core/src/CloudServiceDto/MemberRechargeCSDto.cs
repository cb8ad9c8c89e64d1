/*
 * Returns a member together with the member's level: MemberRechargeCSDto holds one CMemberRecharge
 * and one CMemberLevelId side by side, both single objects rather than lists. CMemberRecharge
 * carries both member_level_id and level_id as strings.
 */
namespace LorveZo.Service.Core.CloudServiceDto
{
    /// <summary>
    /// CMemberRecharge
    /// </summary>
    public class CMemberRecharge
    {
        public string id { get; set; }
        public string account_amount { get; set; }
        public string count_amount { get; set; }
        public string password { get; set; }
        public string mobile { get; set; }
        public string total_point { get; set; }
        public string count_point { get; set; }
        public string sid { get; set; }
        public string name { get; set; }
        public string address { get; set; }
        public string job { get; set; }
        public string email { get; set; }
        public string gender { get; set; }
        public string member_level_id { get; set; }
        public string level_id { get; set; }
        /// <summary>
        /// actual_amount is a string, while credited_amount below is an int; an unset
        /// credited_amount reads as 0, not null, so no value and a zero amount look the same.
        /// </summary>
        public string actual_amount { get; set; }
        /// <summary>
        /// 赠送金额
        /// </summary>
        public int credited_amount { get; set; }
    }

    /// <summary>
    /// CMemberLevelId
    /// </summary>
    public class CMemberLevelId
    {
        public string id { get; set; }
        public string rebate { get; set; }
        public string name { get; set; }
        public string tongyi { get; set; }
    }

    /// <summary>
    /// MemberRechargeCSDto
    /// </summary>
    public class MemberRechargeCSDto
    {
        public CMemberRecharge CMember { get; set; }
        public CMemberLevelId CMemberLevelId { get; set; }
    }
}
