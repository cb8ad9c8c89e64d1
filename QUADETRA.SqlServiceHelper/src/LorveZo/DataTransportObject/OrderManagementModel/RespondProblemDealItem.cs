/*
 * Holds one order record with id, serial, platform, vcode, total fee, creation time, query count,
 * payment and member sid. Each property is paired with a snake_case field key through a DataField
 * attribute, and the class adds no logic beyond deriving from NotifyObject.
 */
using DtoMapDtoModel;
using LorveZo.Tool.Common;

namespace LorveZo.DataTransportObject.OrderManagementModel
{
    public class RespondProblemDealItem : NotifyObject
    {
        [DataField("id")]
        public int ID { get; set; }
        [DataField("sn")]
        public string OrderSn { get; set; }
        [DataField("platform")]
        public string Platform { get; set; }
        [DataField("platform_id")]
        public int PlatformId { get; set; }
        [DataField("vcode")]
        public string Vcode { get; set; }
        [DataField("total_fee")]
        public decimal TotalFee { get; set; }
        /// <summary>
        /// The creation time is kept as the raw string from the created field, not as a DateTime.
        /// </summary>
        [DataField("created")]
        public string CreatedTime { get; set; }
        [DataField("query_times")]
        public int QueryTimes { get; set; }
        [DataField("payment")]
        public string Payment { get; set; }
        [DataField("member_sid")]
        public string MemberSid { get; set; }
    }
}
