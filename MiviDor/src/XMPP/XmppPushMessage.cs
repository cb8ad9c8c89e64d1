/*
 * JSON shapes for push payloads. XmppPushMessage is the outer envelope, and its custom_content
 * holds platform, action, task_id and an untyped data object. Typed models such as
 * MeituanPushData, PaySuccessModel with its nested InfoModel, and AutoCheckoutSuccModel are
 * therefore filled by a separate conversion step. Most classes map keys with Json.NET
 * JsonProperty, while the two internal voice classes use DataContract/DataMember names, which
 * Json.NET also honours.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace MiviDor.XMPP
{
    public class XmppPushMessage
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }


        /// <summary>
        /// Keeps the nested object typed, unlike CustomContent.Data below.
        /// </summary>
        [JsonProperty("custom_content")]
        public CustomContent Custom_Content { get; set; }

        [JsonProperty("task_id")]
        public string TaskId { get; set; }

        [JsonProperty("master_id")]
        public string MasterId { get; set; }
    }

    public class CustomContent
    {
        [JsonProperty("platform")]
        public string Platform { get; set; }

        [JsonProperty("action")]
        public string Action { get; set; }

        /// <summary>
        /// Left as object, so Json.NET hands back a JToken-based value for a nested JSON object
        /// rather than a concrete model.
        /// </summary>
        [JsonProperty("data")]
        public object Data { get; set; }

        [JsonProperty("task_id")]
        public string TaskId { get; set; }
    }

    public class MeituanPushData
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("order_id")]
        public string ServerOrderId { get; set; }

        /// <summary>
        /// Has no JsonProperty, so Json.NET matches it by its own name, TaskId, not by task_id.
        /// </summary>
        public string TaskId { get; set; }
    }

    public class PaySuccessModel
    {
        /// <summary>
        /// The Action property reads the JSON key "type", not "action".
        /// </summary>
        [JsonProperty("type")]
        public string Action { get; set; }
        [JsonProperty("platform")]
        public string Platform { get; set; }
        [JsonProperty("vcode")]
        public string Vcode { get; set; }
        [JsonProperty("info")]
        public InfoModel Info { get; set; }
    }

    public class InfoModel
    {
        [JsonProperty("result_msg")]
        public string ResultMsg { get; set; }
        [JsonProperty("status")]
        public string Status { get; set; }
        [JsonProperty("order_no")]
        public string OrderNo { get; set; }
        [JsonProperty("out_trade_no")]
        public string OutTradeNo { get; set; }
        [JsonProperty("trade_no")]
        public string TradeNo { get; set; }
    }

    public class AutoCheckoutSuccModel
    {
        [JsonProperty("title")]
        public string Title { get; set; }
        [JsonProperty("description")]
        public string Description { get; set; }
        [JsonProperty("action")]
        public string Action { get; set; }
        [JsonProperty("pay_type")]
        public string PayType { get; set; }
        /// <summary>
        /// The fee is kept as a string, so any numeric parsing happens wherever it is used.
        /// </summary>
        [JsonProperty("total_fee")]
        public string TotalFee { get; set; }
        [JsonProperty("seat_id")]
        public string SeatId { get; set; }
        [JsonProperty("platform")]
        public string Platform { get; set; }
        [JsonProperty("platform_id")]
        public string PlatformId { get; set; }
        [JsonProperty("vcode")]
        public string VCode { get; set; }
    }

    /// <summary>
    /// With DataContract, only members marked DataMember take part in serialization, under the
    /// names given.
    /// </summary>
    [DataContract]
    internal class VoiceContent
    {
        [DataMember(Name = "title")]
        public string Title { get; set; }

        [DataMember(Name = "description")]
        public string Description { get; set; }
    }

    [DataContract]
    internal class VoiceData
    {
        [DataMember(Name = "action")]
        public string Action { get; set; }

        /// <summary>
        /// value nests a title and description object rather than plain text.
        /// </summary>
        [DataMember(Name = "value")]
        public VoiceContent Value { get; set; }
    }
}
