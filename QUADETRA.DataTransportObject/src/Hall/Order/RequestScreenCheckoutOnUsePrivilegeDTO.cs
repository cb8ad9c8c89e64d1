/*
 * Checkout request that applies a discount by scanned code. It carries the code's serial under
 * keyword, plus the seat and order ids.
 */
namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 下单模块楼下单折扣扫码数据传输对象
    /// </summary>
    public class RequestScreenCheckoutOnUsePrivilegeDTO
    {
        /// <summary>
        /// 折扣二维码序列号
        /// </summary>
        [SerializerJosn("keyword", true)]
        public string KeyWord
        {
            // KeyWord holds the scanned text as given; nothing here trims or checks it.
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
