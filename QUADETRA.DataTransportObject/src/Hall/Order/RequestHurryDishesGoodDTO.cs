/*
 * Paged request for a seat's dishes when a hurry task starts. It sends seat_id, page and limit,
 * all as strings.
 */
namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 催菜开启任务传递初始化参数数据对象传输对象
    /// </summary>
    public class RequestHurryDishesGoodDTO
    {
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
        /// 当前页
        /// </summary>
        [SerializerJosn("page", true)]
        public string Page
        {
            // Page and Limit have no default here, so both stay null unless the caller sets them.
            get;
            set;
        }

        /// <summary>
        /// 每页多少
        /// </summary>
        [SerializerJosn("limit", true)]
        public string Limit
        {
            get;
            set;
        }
    }
}
