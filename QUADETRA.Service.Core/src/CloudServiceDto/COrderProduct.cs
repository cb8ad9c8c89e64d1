/*
 * String-only order line item that carries price, quantity, weight and retail fields together with
 * flags such as is_give and is_temporary_change.
 */
namespace LorveZo.Service.Core.CloudServiceDto
{
    public class COrderProduct
    {
        public string id { get; set; }
        /// <summary>
        /// price, sell_price and retail_price are separate fields, and all arrive as text, so each
        /// needs parsing before any calculation.
        /// </summary>
        public string price { get; set; }
        public string number { get; set; }
        public string kinds_id { get; set; }
        public string unit_id { get; set; }
        public string is_give { get; set; }
        public string seat_id { get; set; }
        public string weight { get; set; }
        public string goods_type { get; set; }
        public string is_temporary_change { get; set; }
        public string sell_price { get; set; }
        public string retail_price { get; set; }
        public string retail_number { get; set; }
    }
}
