/*
 * Shapes the JSON exchanged with a red-packet service through Newtonsoft.Json. RedEnveloppeModel
 * is the outgoing request, EnveloppeResult wraps a reply, and the two other classes describe
 * nested payloads. Data and RedPacketInfo are typed object, so Json.NET leaves them as raw JSON
 * tokens, and a caller needs a second conversion step to read them as a typed class.
 */
using Newtonsoft.Json;

namespace LorveZo.SqlServiceHelper.Model
{
    public class RedEnveloppeModel
    {
        [JsonProperty("method")]
        public string Method { get; set; }
        [JsonProperty("old_user_id")]
        public int OldUserId { get; set; }
        [JsonProperty("from")]
        public string From { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }
    }

    /// <summary>
    /// 获取红包信息
    /// 其它接口返回信息具此格式
    /// </summary>
    public class EnveloppeResult
    {
        [JsonProperty("result")]
        public string Result { get; set; }
        [JsonProperty("result_msg")]
        public string ResultMsg { get; set; }
        [JsonProperty("data")]
        public object Data { get; set; }
    }

    public class EnveloppeResultDetail
    {
        [JsonProperty("has_red_packet")]
        public bool HasRedPacket { get; set; }

        [JsonProperty("red_packet_info")]
        public object RedPacketInfo { get; set; }
    }

    public class RedPachektInfo
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        /// <summary>
        /// TotalAmount is a float, so amounts such as 0.1 are held only approximately.
        /// </summary>
        [JsonProperty("total_amount")]
        public float TotalAmount { get; set; }


        [JsonProperty("total_share")]
        public int TotalShare { get; set; }

        [JsonProperty("expiration_time")]
        public int ExpirationTime { get; set; }

        [JsonProperty("created")]
        public int Created { get; set; }
    }
}
