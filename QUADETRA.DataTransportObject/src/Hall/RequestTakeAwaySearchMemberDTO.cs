namespace LorveZo.DataTransportObject.Hall
{
    /// <summary>
    /// 会员参数
    /// </summary>
    public class RequestTakeAwaySearchMemberDTO
    {
        /// <summary>
        /// 关键词
        /// </summary>
        [SerializerJosn("keyword", true)]
        public string KeyWord { get; set; }

        /// <summary>
        /// 订单ID
        /// </summary>
        [SerializerJosn("order_id", true)]
        public string OrderId { get; set; }
    }
}
