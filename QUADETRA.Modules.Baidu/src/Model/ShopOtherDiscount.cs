/*
 * Holds a shop-funded discount line, with its title and price both kept as JSON text.
 */
using Newtonsoft.Json;

namespace WpfClient.Modules.Baidu.Model
{
    /// <summary>
    /// 商户承担的其他优惠
    /// </summary>
    public class ShopOtherDiscount
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("price")]
        public string Price { get; set; }
    }
}
