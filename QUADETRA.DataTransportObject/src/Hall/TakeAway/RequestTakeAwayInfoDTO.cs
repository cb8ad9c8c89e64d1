namespace LorveZo.DataTransportObject.Hall.TakeAway
{
    /// <summary>
    /// Takeaway order request shared by several operations. Only the fields relevant to a given
    /// call need values.
    /// </summary>
    public class RequestTakeAwayInfoDTO
    {
        /// <summary>
        /// 菜品列表
        /// </summary>
        [SerializerJosn("goods", true)] 
        public string Goods { get; set; }
        /// <summary>
        /// 联系人
        /// </summary>
        [SerializerJosn("contect_name", true)]
        public string ContactName { get; set; }
        /// <summary>
        /// 联系人联系电话
        /// </summary>
        [SerializerJosn("contect_phone", true)]
        public string ContactPhone { get; set; }
        /// <summary>
        /// 预计送达时间
        /// </summary>
        [SerializerJosn("ontime", true)]
        public string OnTime { get; set; }
        /// <summary>
        /// 送达地址
        /// </summary>
        [SerializerJosn("address", true)]
        public string Address { get; set; }
        /// <summary>
        /// 备注信息
        /// </summary>
        [SerializerJosn("mark", true)]
        public string Mark { get; set; }
        /// <summary>
        /// 订单id
        /// </summary>
        [SerializerJosn("order_id", true)]
        public string OrderId { get; set; }
        /// <summary>
        /// 备餐中 更新订单状态
        /// </summary>
        [SerializerJosn("active_arr", true)]
        public string OrderStatus { get; set; }
        /// <summary>
        /// 取消订单原因
        /// </summary>
        [SerializerJosn("cancel_reason", true)]
        public string CancelReason { get; set; }
        /// <summary>
        /// 订单来源 终端类型1点菜宝2ipad3手机端4wap版五、网络接单1美团2百度外卖3饿了么
        /// </summary>
        [SerializerJosn("come_from", true)]
        public string ComeFrom { get; set; }
        /// <summary>
        /// 第三方订单id
        /// </summary>
        [SerializerJosn("thirdpart_id", true)]
        public string ThirdpartId { get; set; }
        /// <summary>
        /// 第三方订单编号
        /// </summary>
        [SerializerJosn("thirdpart_serial", true)]
        public string ThirdpartSerial { get; set; }
        /// <summary>
        /// 订单来源
        /// </summary>
        [SerializerJosn("from", true)]
        public string From { get; set; }
        /// <summary>
        /// 美团业务参数
        /// </summary>
        [SerializerJosn("task_id", true)]
        public string Task_id { get; set; }
    }
}
