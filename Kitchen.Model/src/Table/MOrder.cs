namespace Kitchen.Model.Table
{
    /// <summary>
    /// 订单
    /// </summary>
    public class MOrder
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        public string COrder_id { get; set; }
        /// <summary>
        /// 订单编码
        /// </summary>
        public string COrder_sn { get; set; }
        /// <summary>
        /// 下单时间
        /// </summary>
        public string COrder_created { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public string COrder_updated { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string COrder_mark { get; set; }
        /// <summary>
        /// 订单类型
        /// </summary>
        public string COrder_order_type { get; set; }
        /// <summary>
        /// 订单状态（撤单也算完成）
        /// </summary>
        public bool COrder_is_done { get; set; }
        /// <summary>
        /// 区域ID
        /// </summary>
        public string CSeat_id { get; set; }
        /// <summary>
        /// 送达时间
        /// </summary>
        public string deliver_time { get; set; }
        /// <summary>
        /// 取单号
        /// </summary>
        public string CSnack_serial { get; set; }
        /// <summary>
        /// 订单来源
        /// </summary>
        public string COrder_order_from { get; set; }
    }
}
