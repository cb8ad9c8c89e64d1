/*
 * Maps a JSON subtotal entry, with its title, price, formula text and count, onto a plain data
 * class through Newtonsoft property names.
 */
using Newtonsoft.Json;

namespace WpfClient.Modules.Baidu.Model
{
    /// <summary>
    /// Only Number is numeric; price and formula stay as text, unparsed.
    /// </summary>
    public class OrderSubTotal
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

        /// <summary>
        /// 计算式
        /// </summary>
        [JsonProperty("formula_desc")]
        public string FormulaDesc { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        [JsonProperty("number")]
        public int Number { get; set; }

        
    }

   

}
