/*
 * Request to cancel an order from the main screen. It carries the seat id, a free-text reason and
 * an id, all as strings.
 */
namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 下单退单数据传输对象
    /// </summary>
    public class RequestScreenMainOnCancelOrderClickDTO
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
        /// 退单原因
        /// </summary>
        [SerializerJosn("cancel_reason", true)]
        public string CancelReason
        {
            get;
            set;
        }

        /// <summary>
        /// ID
        /// </summary>
        [SerializerJosn("id", true)]
        public string Id
        {
            // Id goes out under the bare key id, unlike the prefixed seat_id.
            get;
            set;
        }
    }
}
