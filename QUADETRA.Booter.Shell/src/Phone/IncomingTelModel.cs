/*
 * Data contracts that map snake_case keys such as "member_id" and "call_record_id" onto these
 * properties when a DataContract serializer reads or writes them. IncomingTelModel holds a success
 * flag, a message and an action string, and nests one TelData record with the member's details.
 * Amounts, points and counts in TelData are kept as strings, so callers must parse them before
 * doing arithmetic.
 */
using System.Runtime.Serialization;

namespace LorveZo.WpfClient.Booter.Shell.Phone
{
    [DataContract]
    public class IncomingTelModel
    {
        /// <summary>
        /// Under DataContract only members marked DataMember take part, so a new property without
        /// the attribute is silently left out.
        /// </summary>
        [DataMember(Name = "result")]
        public bool Result { get; set; }

        [DataMember(Name = "data")]
        public TelData Data { get; set; }

        [DataMember(Name = "msg")]
        public string Msg { get; set; }

        [DataMember(Name = "action")]
        public string Action { get; set; }
    }

    [DataContract]
    public class TelData
    {
        [DataMember(Name = "member_id")]
        public string MemberId { get; set; }

        [DataMember(Name = "mobile")]
        public string Mobile { get; set; }

        [DataMember(Name = "is_member")]
        public bool IsMember { get; set; }

        [DataMember(Name = "level_name")]
        public string LevelName { get; set; }

        [DataMember(Name = "member_name")]
        public string MemberName { get; set; }

        [DataMember(Name = "call_record_id")]
        public string CallRecordId { get; set; }

        [DataMember(Name = "count_amount")]
        public string CountAmount { get; set; }

        [DataMember(Name = "account_amount")]
        public string AccountAmount { get; set; }

        [DataMember(Name = "last_consume")]
        public string LastConsume { get; set; }

        [DataMember(Name = "order_num")]
        public string OrderNum { get; set; }

        [DataMember(Name = "total_point")]
        public string TotalPoint { get; set; }

        [DataMember(Name = "last_consume_time")]
        public string LastConsumeTime { get; set; }

        [DataMember(Name = "num")]
        public string Num { get; set; }
    }
}
