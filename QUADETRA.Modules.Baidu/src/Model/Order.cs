using Newtonsoft.Json;

namespace WpfClient.Modules.Baidu.Model
{
    /// <summary>
    /// 百度外卖订单（商家后台打印时传出的订单JSON）
    /// </summary>
    public class Order
    {
        /// <summary>
        /// 订单基本信息
        /// </summary>
        [JsonProperty("order_basic")]
        public OrderBasic OrderBasic { get; set; }

        /// <summary>
        /// 订单菜品
        /// </summary>
        [JsonProperty("order_goods")]
        public OrderGoods OrderGoods { get; set; }

        /// <summary>
        /// 菜品小计
        /// </summary>
        [JsonProperty("order_sub_total")]
        public OrderSubTotal OrderSubTotal { get; set; }

        /// <summary>
        /// 餐盒费
        /// </summary>
        [JsonProperty("order_meal_fee")]
        public OrderMealFee OrderMealFee { get; set; }

        /// <summary>
        /// 商户承担的其他优惠
        /// </summary>
        [JsonProperty("shop_other_discount")]
        public ShopOtherDiscount ShopOtherDiscount { get; set; }
    }
}
