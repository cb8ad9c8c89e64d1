/*
 * Describes one page of a member's account log: MemberConsumRecordCSDto holds a Paging block and a
 * list of ConsumItemItem entries, and each entry groups a User name, a Staff name, a log row and
 * an order summary. ConsumUser and ConsumStaff hold only a name, and COrderMember holds a handful
 * of order fields, all strings.
 */
using System.Collections.Generic;
using LorveZo.Service.Core.CloudServiceDto;

namespace LorveZo.Service.Core.CloudServiceDto
{
    /// <summary>
    /// User
    /// </summary>
    public class ConsumUser
    {
        public string name { get; set; }
    }

    /// <summary>
    /// Staff
    /// </summary>
    public class ConsumStaff
    {
        public string name { get; set; }
    }

    /// <summary>
    /// CMemberConsumAccountLog
    /// </summary>
    public class CMemberConsumAccountLog
    {
        public string id { get; set; }
        public string value { get; set; }
        public string user_id { get; set; }
        public string member_id { get; set; }
        public string mark { get; set; }
        public string created { get; set; }
        public string type { get; set; }
        public string order_id { get; set; }
        public string recharge_id { get; set; }
        public string is_del { get; set; }
        public string staff_id { get; set; }
        public string balance { get; set; }
        public string count_point { get; set; }

        public string type_label { get; set; }
    }

    /// <summary>
    /// COrder
    /// </summary>
    public class COrderMember
    {
        public string sn { get; set; }
        public string payment_type { get; set; }
        public string discount { get; set; }
        public string total_price { get; set; }
        public string created { get; set; }
        public string check_time { get; set; }
    }
    public class ConsumItemItem
    {
        public ConsumUser User { get; set; }
        public ConsumStaff Staff { get; set; }
        /// <summary>
        /// The property is named CMemberAccountLog while its type is CMemberConsumAccountLog, so a
        /// name-based serializer looks for CMemberAccountLog.
        /// </summary>
        public CMemberConsumAccountLog CMemberAccountLog { get; set; }
        /// <summary>
        /// Likewise the COrder property holds a COrderMember, not the COrder type declared for debt
        /// entries.
        /// </summary>
        public COrderMember COrder { get; set; }
    }

    public class MemberConsumRecordCSDto
    {

        public List<ConsumItemItem> item { get; set; }

        public Paging paging { get; set; }
    }
}
