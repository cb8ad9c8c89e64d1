/*
 * Request for adding dishes to a seat: the ordered goods as one JSON string, the seat id and a
 * reminder status, each under its own SerializerJosn key.
 */
namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 下单模块加菜逻辑数据传输对象
    /// </summary>
    public class RequestCallDishesDTO
    {
        /// <summary>
        /// 已点菜品JSON串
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
        /// ReminderStatus is plain text under reminder_status, with no default set here.
        /// </summary>
        [SerializerJosn("reminder_status", true)]
        public string ReminderStatus
        {
            get;
            set;
        }
    }
}
