/*
 * Asks for goods to be reprinted to the kitchen. It carries the order and seat ids, the goods ids
 * as one string and the staff id, which is an int.
 */
namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 下单重印菜品绑定需要传递数据传输对象
    /// </summary>
    public class RequestRepeatKitchenPrintDTO
    {
        /// <summary>
        /// 订单Id
        /// </summary>
        [SerializerJosn("order_id", true)]
        public string OrderId
        {
            get;
            set;
        }

        /// <summary>
        /// 座位Id
        /// </summary>
        [SerializerJosn("seat_id", true)]
        public string SeatId
        {
            get;
            set;
        }

        /// <summary>
        /// 要重印的菜品
        /// </summary>
        [SerializerJosn("ids", true)]
        public string Ids
        {
            // Ids is a single string, so a list of goods must be joined before it is set; no
            // separator is fixed here.
            get;
            set;
        }
        /// <summary>
        /// 员工编号
        /// </summary>
        [SerializerJosn("staff_id", true)]
        public int StaffId
        {
            get;
            set;
        }
    }
}
