/*
 * Extends GoodsComponentDto with display fields for query output: names, unit, category, sell
 * price and several counters.
 */
namespace LorveZo.Service.Core.Dto
{
    public class QueryGoodsComponentDto : GoodsComponentDto
    {
        /// <summary>
        /// 商品名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 组成商品单位
        /// </summary>
        public string Unit { get; set; }
        /// <summary>
        /// 商品分类id
        /// </summary>
        public int Category_id { get; set; }
        /// <summary>
        /// Retail_total is nullable, so null marks an absent value, distinct from 0.
        /// </summary>
        public int? Retail_total { get; set; }
        public int Unit_id { get; set; }
        public decimal Sell_price { get; set; }
        public string KindName { get; set; }
        public string CategoryName { get; set; }
        public int Goods_num { get; set; }
        public int Is_choose { get; set; }
        public int C_order_goods_id { get; set; }
        /// <summary>
        /// KindsId sits beside the inherited Kinds_id as a separate property, so each must be set
        /// independently.
        /// </summary>
        public int KindsId { get; set; }
    }
}
