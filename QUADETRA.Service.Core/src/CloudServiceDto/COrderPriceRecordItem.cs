/*
 * String-only record of one price entry on an order, keyed by order_id and carrying payment,
 * cashier and user references beside the amount.
 */
namespace LorveZo.Service.Core.CloudServiceDto
{
    /// <summary>
    /// c_order_price_record 实体扩充类
    /// </summary>
    public class COrderPriceRecordItem 
    {
        public string  id { get; set; }
        public string order_id { get; set; }
        public string pay_type { get; set; }
        public string payment_id { get; set; }
        /// <summary>
        /// value is text rather than a number, so it must be parsed, with attention to culture,
        /// before any amounts are summed or compared.
        /// </summary>
        public string value { get; set; }
        public string action { get; set; }
        public string created { get; set; }
        public string table { get; set; }
        public string primary_id { get; set; }
        public string log { get; set; }
        public string cashier_id { get; set; }
        public string user_id { get; set; }
        public string refund_num { get; set; }
        public string anti_checkout { get; set; }
        public string vcode { get; set; }
        public string pay_num { get; set; }
    }
}
