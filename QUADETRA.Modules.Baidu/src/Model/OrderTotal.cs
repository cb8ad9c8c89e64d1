using Newtonsoft.Json;

namespace WpfClient.Modules.Baidu.Model
{
    /// <summary>
    /// Order total line. ShopPrice and CustomerPrice are separate amounts, merchant received versus
    /// user paid, both kept as text. PayType uses 1 for paid online and 2 for not, so 0 means the
    /// field was missing rather than either value.
    /// </summary>
    public class OrderTotal
    {
        /// <summary>
        /// 标题
        /// </summary>
        [JsonProperty("title")]
        public string Title { get; set; }

        /// <summary>
        /// 物流商ID
        /// </summary>
        [JsonProperty("logistics_id")]
        public string LogisticsId { get; set; }

        /// <summary>
        /// 标题、价格后缀
        /// </summary>
        [JsonProperty("title_after")]
        public string TitleAfter { get; set; }

        /// <summary>
        /// 价格计算式，类似优惠金额计算式
        /// </summary>
        [JsonProperty("total_desc")]
        public string TotalDesc { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        [JsonProperty("number")]
        public int Number { get; set; }

        /// <summary>
        /// 商家实收
        /// </summary>
        [JsonProperty("shop_price")]
        public string ShopPrice { get; set; }

        /// <summary>
        /// 用户实际支付
        /// </summary>
        [JsonProperty("customer_price")]
        public string CustomerPrice { get; set; }

        /// <summary>
        /// 是否已经在线支付 1:是 2:否
        /// </summary>
        [JsonProperty("pay_type")]
        public int PayType { get; set; }
    }

   

}
