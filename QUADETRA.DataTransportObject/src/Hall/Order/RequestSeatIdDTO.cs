/*
 * Carries only a seat id, as a string under seat_id.
 */
namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 请求传输服务器座位ID数据传输对象
    /// </summary>
    public class RequestSeatIdDTO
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
    }
}
