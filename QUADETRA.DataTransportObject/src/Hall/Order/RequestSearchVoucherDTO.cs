/*
 * Voucher lookup for a dine-in order: a keyword, the seat id and the order id.
 */
namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// Same shape as RequestTakeAwaySearchVoucherDTO, plus seat_id.
    /// </summary>
    public class RequestSearchVoucherDTO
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
        /// 座位ID
        /// </summary>
        [SerializerJosn("seat_id", true)]
        public string SeatId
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
