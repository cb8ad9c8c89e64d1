/*
 * Carries one goods line for a desk switch as JSON through Newtonsoft.Json, pairing the goods
 * name, a numeric id, a string server goods id, a count and a reason.
 */
using Newtonsoft.Json;

namespace LorveZo.SqlServiceHelper.Model
{
    public class SwitchDeskModel
    {
        /// <summary>
        /// 商品名称
        /// </summary>
        [JsonProperty("good_name")]
        public string GoodName{ get; set; }

        [JsonProperty("id")]
        public int Id { get; set; }

        /// <summary>
        /// 退单数量
        /// </summary>
        [JsonProperty("num")]
        public int SwitchNumber{ get; set; }

        /// <summary>
        /// 商品服务器Id
        /// </summary>
        [JsonProperty("goodId")]
        public string GoodId { get; set; }

        [JsonProperty("switchReason")]
        public string SwitchReason { get; set; }
    }
}
