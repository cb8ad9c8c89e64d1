/*
 * Checkout request for charge-to-account, free-order or wipe-off actions. It carries the seat id,
 * the order id and the wipe amount under value, and inherits from RequestDataBase.
 */
namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 下单模块挂账免单抹数据传输对象
    /// </summary>
    public class RequestScreenCheckoutOnUseOtherDiscountClickDTO : RequestDataBase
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
        /// 订单ID
        /// </summary>
        [SerializerJosn("order_id", true)]
        public string OrderId
        {
            get;
            set;
        }

        /// <summary>
        /// 本次抹零的金额
        /// </summary>
        [SerializerJosn("value", true)]
        public string WipeValue
        {
            // WipeValue is text, so the caller decides how the amount is formatted.
            get;
            set;
        }
    }
}
