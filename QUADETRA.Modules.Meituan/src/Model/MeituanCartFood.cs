/*
 * JSON shape of one food line in a cart: counts, prices, box charges and product codes mapped from
 * JSON keys. Remark has no attribute, so it binds by its own property name.
 */
using Newtonsoft.Json;

namespace WpfClient.Modules.Meituan.Model
{
    public class MeituanCartFood
    {
        [JsonProperty("countBak")]
        public int CountBak { get; set; }
        [JsonProperty("count")]
        public int Count { get; set; }
        [JsonProperty("food_name")]
        public string FoodName { get; set; }
        [JsonProperty("box_num")]
        public double BoxNum { get; set; }
        [JsonProperty("box_price")]
        public double BoxPrice { get; set; }
        /// <summary>
        /// OriginFoodPrice and FoodPrice come from separate keys, and the model derives neither
        /// from the other.
        /// </summary>
        [JsonProperty("origin_food_price")]
        public double OriginFoodPrice { get; set; }
        [JsonProperty("food_price")]
        public double FoodPrice { get; set; }
        [JsonProperty("unit")]
        public string Unit { get; set; }

        /// <summary>
        /// 暂时是购物车的主键的排序
        /// </summary>
        [JsonProperty("cart_id")]
        public int CartId { get; set; }

        /// <summary>
        /// 商家餐品ID
        /// </summary>
        //商家方餐品Id
        [JsonProperty("source_food_code")]
        public string SourceFoodCode { get; set; }
        /// <summary>
        /// 商品条码
        /// </summary>
        [JsonProperty("upc_code")]
        public string UpcCode { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 货柜编号
        /// </summary>
        [JsonProperty("locator_code")]
        public string LocatorCode { get; set; }
    }
}
