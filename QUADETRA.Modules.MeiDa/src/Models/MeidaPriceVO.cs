/*
 * Payload for a price update: FoodPriceUpdateModel names an external dish code and carries
 * FoodPriceSku entries, each pairing a spec code with its selling price.
 */
namespace WpfClient.Modules.MeiDa.Models
{
    using Newtonsoft.Json;

    public class FoodPriceUpdateModel
    {
        private string _eDishCode;
        /// <summary>
        /// 外部单品编码
        /// </summary>
        [JsonProperty("eDishCode")]
        public string EDishCode
        {
            get { return _eDishCode; }
            set { _eDishCode = value; }
        }

        private FoodPriceSku[] _skus;
        /// <summary>
        /// 菜品信息更新对象列表
        /// </summary>
        [JsonProperty("skus")]
        public FoodPriceSku[] Skus
        {
            get { return _skus; }
            set { _skus = value; }
        }
    }

    public class FoodPriceSku
    {
        /// <summary>
        /// Kept as a string, so the price is written to JSON as given, as a quoted value with no
        /// float rounding.
        /// </summary>
        private string _price;
        /// <summary>
        /// 售卖价格
        /// </summary>
        [JsonProperty("price")]
        public string Price
        {
            get { return _price; }
            set { _price = value; }
        }

        /// <summary>
        /// Together with Price, identifies which spec of the dish gets the new price.
        /// </summary>
        private string _skuId;

        /// <summary>
        /// 单品SKU编码
        /// </summary>
        [JsonProperty("skuId")]
        public string SkuId
        {
            get { return _skuId; }
            set { _skuId = value; }
        }
    }
}
