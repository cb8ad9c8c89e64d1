/*
 * Voucher lookup for a take-away order: the search text under keyword and the order id. It matches
 * RequestSearchVoucherDTO without seat_id.
 */
namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 外卖下单代金券搜索请求数据传输对象
    /// </summary>
    public class RequestTakeAwaySearchVoucherDTO
    {
        /// <summary>
        /// 通用关键字
        /// </summary>
        [SerializerJosn("keyword", true)]
        public string KeyWord
        {
            get;
            set;
        }

        /// <summary>
        /// 订单ID
        /// </summary>
        [SerializerJosn("order_id", true)]
        public string OrderId
        {
            get;
            set;
        }
    }
}
