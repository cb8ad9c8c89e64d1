/*
 * Payload for stock updates: DishSkuStocks names an external dish code and lists DishStockSku
 * entries, each pairing a spec code with its stock count.
 */
using System.Collections.Generic;

namespace WpfClient.Modules.MeiDa.Models
{
    using Newtonsoft.Json;

    public class DishSkuStocks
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

        /// <summary>
        /// One entry per spec whose stock is sent; the JSON key is "skus".
        /// </summary>
        private IList<DishStockSku> _skus;
        [JsonProperty("skus")]
        public IList<DishStockSku> Skus
        {
            get { return _skus; }
            set { _skus = value; }
        }
    }

    public class DishStockSku
    {
        private string _skuId;
        /// <summary>
        /// 单品编码
        /// </summary>
        [JsonProperty("skuId")]
        public string SkuId
        {
            get { return _skuId; }
            set { _skuId = value; }
        }

        /// <summary>
        /// An int count; a missing "stock" deserializes as 0, the same value as an explicit zero.
        /// </summary>
        private int _stock;
        /// <summary>
        /// 库存数
        /// </summary>
        [JsonProperty("stock")]
        public int Stock
        {
            get { return _stock; }
            set { _stock = value; }
        }
    }
}
