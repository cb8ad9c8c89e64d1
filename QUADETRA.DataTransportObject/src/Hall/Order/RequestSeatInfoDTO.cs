/*
 * Sends a seat's details: the seat id, the guest count under persons_num, the waiter number and a
 * remark.
 */
namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 下单模块点击座位获取信息传输对象
    /// </summary>
    public class RequestSeatInfoDTO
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
        /// 人数
        /// </summary>
        [SerializerJosn("persons_num", true)]
        public string Persons
        {
            // Persons is a string here and in OrderSeatInfoDTO, but the reply reads it from
            // persons rather than persons_num, so the request and reply keys differ.
            get;
            set;
        }
        /// <summary>
        /// 服务员编号
        /// </summary>
        [SerializerJosn("worker_num", true)]
        public string WorkerNum
        {
            get;
            set;
        }

        /// <summary>
        /// 备注
        /// </summary>
        [SerializerJosn("mark", true)]
        public string Mark
        {
            get;
            set;
        }
    }
}
