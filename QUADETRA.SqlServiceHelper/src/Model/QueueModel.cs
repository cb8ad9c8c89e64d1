using Newtonsoft.Json;
using LorveZo.Tool.Common;

namespace LorveZo.SqlServiceHelper.Model
{
    /// <summary>
    /// 工作站领取顾客排队 json对象
    /// </summary>
    public class QueueItem
    {
        /// <summary>
        /// 排队范围名称，如"大桌范围"
        /// </summary>
        [JsonProperty("queueName")]
        public string QueueName { get; set; }
        /// <summary>
        /// 　排队人数范围最小值，如4
        /// </summary>
        [JsonProperty("minPersons")]
        public int MinPersons { get; set; }
        /// <summary>
        /// 排队人数范围最大值，如"8"
        /// </summary>
        [JsonProperty("maxPersons")]
        public int MaxPersons { get; set; }
        /// <summary>
        /// 工作站现正待称呼的号码，如"A102"
        /// </summary>
        [JsonProperty("gettingNumber")]
        public string GettingNumber { get; set; }
        /// <summary>
        /// 现正已被称的号码，如"A100"（若要用作显示，可加上队列名前缀）
        /// </summary>
        [JsonProperty("callingNumber")]
        public string CallingNumber { get; set; }
        /// <summary>
        /// 当前仍在队列中等待的总人数，如"2"
        /// </summary>
        [JsonProperty("waitingPersons")]
        public int WaitingPersons { get; set; }
        /// <summary>
        /// 队列编号，如"10001"
        /// </summary>
        [JsonProperty("queueId")]
        public string QueueId { get; set; }
        /// <summary>
        /// 工作站现正待称呼的队员编号，如"10002"
        /// </summary>
        [JsonProperty("gettingItemId")]
        public string GettingItemId { get; set; }
        /// <summary>
        /// 现正已被称的队员编号，如"10001"
        /// </summary>
        [JsonProperty("callingItemId")]
        public string CallingItemId { get; set; }
    }

    /// <summary>
    /// 队列
    /// </summary>
    public class QueueSpace
    {
        /// <summary>
        /// id
        /// </summary>
        [JsonProperty("id")]
        [DataField("id")]
        public int Id { get; set; }

        /// <summary>
        /// 服务器ID(通过远程获取)
        /// </summary>
        [JsonProperty("server_id")]
        [DataField("server_id")]
        public int ServerId { get; set; }

        /// <summary>
        /// 名称，如"大桌范围"或"A区"
        /// </summary>
        [JsonProperty("name")]
        [DataField("name")]
        public string Name { get; set; }

        /// <summary>
        /// 范围值：如4
        /// </summary>
        [JsonProperty("number_start")]
        [DataField("number_start")]
        public int NumberStart { get; set; }

        ///<summary>
        /// 范围值：如"8"
        ///</summary>
        [DataField("number_end")]
        [JsonProperty("number_end")]
        public int NumberEnd { get; set; }     

        ///<summary>
        /// 号码前缀，如"A2"
        ///</summary>
        [JsonProperty("alias_prefix")]
        [DataField("alias_prefix")]
        public string AliasPrefix { get; set; }
    }
}
