/*
 * Moves ordered goods between seats. It carries the from and to seat ids, the order goods id and
 * the staff id.
 */
namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 下单模块点击座位获取信息传输对象
    /// </summary>
    public class RequestSwitchGoodsDTO
    {
        /// <summary>
        /// 来自座位编号
        /// </summary>
        [SerializerJosn("from_seat_id", true)]
        public string FromSeatId
        {
            get;
            set;
        }

        /// <summary>
        /// 到的那个座位
        /// </summary>
        [SerializerJosn("to_seat_id", true)]
        public string ToSeatId
        {
            get;
            set;
        }

        /// <summary>
        /// 要互换的订单菜品Id
        /// </summary>
        [SerializerJosn("order_goods_id", true)]
        public string OrderGoodsId
        {
            // OrderGoodsId is one string under order_goods_id. StaffId is an int and holds 0 when
            // never set.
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
