/*
 * Maps a JSON object with title and price keys onto a plain data class.
 */
using Newtonsoft.Json;

namespace WpfClient.Modules.Baidu.Model
{
    /// <summary>
    /// Price is kept as text, not parsed.
    /// </summary>
    public class OrderMealFee
    {
        /// <summary>
        /// 标题
        /// </summary>
        [JsonProperty("title")]
        public string Title { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        [JsonProperty("price")]
        public string Price { get; set; }

    }

   

}
