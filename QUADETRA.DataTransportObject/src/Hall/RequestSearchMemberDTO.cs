namespace LorveZo.DataTransportObject.Hall
{
    /// <summary>
    /// 会员参数
    /// </summary>
    public class RequestSearchMemberDTO
    {
        /// <summary>
        /// 关键词
        /// </summary>
        [SerializerJosn("keyword", true)]
        public string KeyWord { get; set; }

        /// <summary>
        /// 桌位ID
        /// </summary>
        [SerializerJosn("seat_id", true)]
        public string SeatId { get; set; }

        /// <summary>
        /// 订单ID
        /// </summary>
        [SerializerJosn("order_id", true)]
        public string OrderId { get; set; }
    }
}
