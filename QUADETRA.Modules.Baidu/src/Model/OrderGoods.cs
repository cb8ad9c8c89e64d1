using System.Collections.Generic;

using Newtonsoft.Json;

namespace WpfClient.Modules.Baidu.Model
{
    /// <summary>
    /// Goods section of an order. GoodsTotal and CartNum are both counts with near-identical
    /// descriptions; keep them distinct rather than merging. GoodsList is null when the field is
    /// absent, so guard before iterating.
    /// </summary>
    public class OrderGoods
    {
        /// <summary>
        /// 商品总量
        /// </summary>
        [JsonProperty("goods_total")]
        public int GoodsTotal { get; set; }

        /// <summary>
        /// 商品总数
        /// </summary>
        [JsonProperty("cart_num")]
        public int CartNum { get; set; }

        /// <summary>
        /// 是否到店取餐 0：否 1：是
        /// </summary>
        [JsonProperty("is_store")]
        public int IsStore { get; set; }

        /// <summary>
        /// 商品列表
        /// </summary>
        [JsonProperty("goods_list")]
        public IList<GoodsList> GoodsList { get; set; }

    }

   

}
