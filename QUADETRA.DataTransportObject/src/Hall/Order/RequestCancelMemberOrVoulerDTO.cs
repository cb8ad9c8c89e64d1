/*
 * Names a seat and an order, both as strings under seat_id and order_id, for cancelling a member
 * or voucher applied to that order.
 */
namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 下单模块取消会员或者代金券数据传输对象
    /// </summary>
    public class RequestCancelMemberOrVoulerDTO
    {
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
        /// 订单Id
        /// </summary>
        [SerializerJosn("order_id", true)]
        public string OrderId
        {
            get;
            set;
        }
    }
}
