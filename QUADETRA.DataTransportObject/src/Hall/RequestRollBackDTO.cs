namespace LorveZo.DataTransportObject.Hall
{
    /// <summary>
    /// 获取订单集合
    /// </summary>
    public class RequestRollBackDTO
    {
        /// <summary>
        /// 桌位ID
        /// </summary>
        [SerializerJosn("seat_id", true)]
        public string SeatId { get; set; }

        /// <summary>
        /// 当前页
        /// </summary>
        [SerializerJosn("page", true)]
        public string Page { get; set; }

        /// <summary>
        /// 分页数
        /// </summary>
        [SerializerJosn("limit", true)]
        public string Limit { get; set; }
    }
}
