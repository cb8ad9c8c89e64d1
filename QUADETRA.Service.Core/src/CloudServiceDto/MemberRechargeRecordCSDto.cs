/*
 * Describes one page of recharge records: MemberRechargeRecordCSDto holds a Paging block and a
 * list of MemberRechargRecordItemItem entries. Each entry groups an account log row, the user name
 * and the recharge payment fields, so a reader has the log and its payment type and final price in
 * one place.
 */
using System.Collections.Generic;

namespace LorveZo.Service.Core.CloudServiceDto
{
    /// <summary>
    /// CMemberAccountLog
    /// </summary>
    public class CMemberAccountLog
    {
        public string id { get; set; }
        public string value { get; set; }
        public string mark { get; set; }
        public string type { get; set; }
        /// <summary>
        /// 余额
        /// </summary>
        public string balance { get; set; }
        /// <summary>
        /// 消费时间
        /// </summary>
        public string created { get; set; }
        /// <summary>
        /// 操作员工号
        /// </summary>
        public string staff_id { get; set; }
        /// <summary>
        /// 充值记录ID
        /// </summary>
        public string recharge_id { get; set; }
    }

    /// <summary>
    /// User
    /// </summary>
    public class MemberRechargeRecordUser
    {
        public string name { get; set; }
    }

    /// <summary>
    /// CMemberRecharge
    /// </summary>
    public class MemberRechargeCMemberRecharge
    {
        public string pay_type { get; set; }
        public string final_price { get; set; }
        public string custom_pay_id { get; set; }
    }

    public class MemberRechargRecordItemItem
    {
        public CMemberAccountLog CMemberAccountLog { get; set; }
        public MemberRechargeRecordUser User { get; set; }
        /// <summary>
        /// The property keeps the name CMemberRecharge while its type is
        /// MemberRechargeCMemberRecharge, a different type from the CMemberRecharge used for member
        /// recharge results.
        /// </summary>
        public MemberRechargeCMemberRecharge CMemberRecharge { get; set; }
    }

    public class MemberRechargeRecordCSDto
    {
        public Paging paging { get; set; }
        public List<MemberRechargRecordItemItem> item { get; set; }
    }
}
