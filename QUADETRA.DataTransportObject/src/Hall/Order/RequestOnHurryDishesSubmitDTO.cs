/*
 * Submits a hurry request for ordered goods. It carries the goods as a JSON string, the seat and
 * order ids, a login_type code and the staff id.
 */
namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 下单催菜提交数据 传输对象
    /// </summary>
    public class RequestOnHurryDishesSubmitDTO
    {
        /// <summary>
        /// 订单商品id
        /// </summary>
        [SerializerJosn("c_order_goods_json", true)]
        public string COrderGoodsJson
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

        /// <summary>
        /// 上菜类型
        /// </summary>
        [SerializerJosn("login_type", true)]
        public string LoginType
        {
            // This value goes out under the key login_type, so anything reading the JSON must use
            // that key rather than the property name.
            get;
            set;
        }

        /// <summary>
        /// 员工编号
        /// </summary>
        [SerializerJosn("staff_id", true)]
        public int StaffId { get; set; }
    }
}
