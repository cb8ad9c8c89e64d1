using Newtonsoft.Json;

namespace WpfClient.Modules.Baidu.Model
{
    /// <summary>
    /// 门店信息
    /// </summary>
    public class ShopInfo
    {
        /// <summary>
        /// 门店位置
        /// </summary>
        [JsonProperty("location")]
        public LocationShop Location { get; set; }
    }
}
