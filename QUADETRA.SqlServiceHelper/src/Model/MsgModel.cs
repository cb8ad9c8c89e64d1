using Newtonsoft.Json;
namespace LorveZo.SqlServiceHelper.Model
{
    /// <summary>
    /// 消息状态
    /// </summary>
    public class MsgModel
    {
        /// <summary>
        /// 消息
        /// </summary>
        [JsonProperty("msg")]
        public string Msg { get; set; }
        /// <summary>
        /// 正确码
        /// </summary>
        [JsonProperty("result")]
        public string Result { get; set; }
                /// <summary>
        /// 数据
        /// </summary>
        [JsonProperty("data")]
        public StatusModel Data { get; set; }
    }

    /// <summary>
    /// Nested "data" object of MsgModel. The C# name Status maps to the JSON key "orderStatus".
    /// </summary>
    public class StatusModel
    {
        /// <summary>
        /// 订单状态
        /// </summary> 
        [JsonProperty("orderStatus")]
        public string Status { get; set; }
    }
}
