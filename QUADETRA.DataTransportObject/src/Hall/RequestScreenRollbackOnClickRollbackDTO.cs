namespace LorveZo.DataTransportObject.Hall
{
    /// <summary>
    /// 回滚接口
    /// </summary>
    public class RequestScreenRollbackOnClickRollbackDTO
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        [SerializerJosn("order_id", true)]
        public string OrderId { get; set; }
    }
}
