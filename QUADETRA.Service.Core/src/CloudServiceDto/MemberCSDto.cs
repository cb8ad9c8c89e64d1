/*
 * Carries a list of member records, each reached in two steps: MemberCSDto.list holds MemberTmp
 * wrappers, and each wrapper's CMember property holds the Member fields. A reader walks list, then
 * CMember, then the wanted field; a null wrapper or a null CMember stops that walk. Every Member
 * field is a string, amounts, points and flags included.
 */
using System.Collections.Generic;

namespace LorveZo.Service.Core.CloudServiceDto
{
    /// <summary>
    /// Member
    /// </summary>
    public class MemberCSDto
    {
        public List<MemberTmp> list { get; set; }
    }

    /// <summary>
    /// MemberTmp
    /// </summary>
    public class MemberTmp
    {
        /// <summary>
        /// The property is named CMember while its type is Member, so a name-based serializer looks
        /// for CMember, not Member.
        /// </summary>
        public Member CMember { get; set; }
    }

    /// <summary>
    /// Member
    /// </summary>
    public class Member
    {
        public string id { get; set; }
        public string sid { get; set; }
        public string name { get; set; }
        public string mobile { get; set; }
        public string gender { get; set; }
        public string birthday { get; set; }
        public string is_lunar_birthday { get; set; }
        public string lunar_birthday { get; set; }
        /// <summary>
        /// Amounts and points are strings; for example, account_amount "12.50" has to be parsed to
        /// a decimal before it can be added to anything.
        /// </summary>
        public string account_amount { get; set; }
        public string count_amount { get; set; }
        public string total_point { get; set; }
        public string count_point { get; set; }
        public string done_point { get; set; }
        public string member_level_id { get; set; }
        public string member_level_expired { get; set; }
        public string cid { get; set; }
        public string job { get; set; }
        public string address { get; set; }
        public string mark { get; set; }
        public string inviter_id { get; set; }
        public string user_id { get; set; }
        public string created { get; set; }
        public string updated { get; set; }
        public string method { get; set; }
        public string qd_time { get; set; }
        public string member_inviter_id { get; set; }
        public string is_del { get; set; }
        public string last_notice_year { get; set; }
        public string last_consume_time { get; set; }
        public string notice_times { get; set; }
        public string last_notice_time { get; set; }
        public string task_id { get; set; }
        public string password { get; set; }
        public string level_by_point { get; set; }
        public string active { get; set; }
        public string staff_id { get; set; }
        public string serial_number { get; set; }
        public string email { get; set; }
        public string weixin_id { get; set; }
        public string import_account { get; set; }
        /// <summary>
        /// The three custom_field slots are plain strings with no fixed meaning in this type.
        /// </summary>
        public string custom_field1 { get; set; }
        public string custom_field2 { get; set; }
        public string custom_field3 { get; set; }
    }

}
