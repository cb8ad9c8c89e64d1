namespace LorveZo.SqlServiceHelper.Model
{
    /// <summary>
    /// 预订单押金相关的支付记录信息
    /// </summary>
    public class OrderPriceRecordInfo
    {
        /// <summary>
        /// Payment record for a reservation deposit, tied to the member who paid it.
        /// </summary>
        public int PaymentId { get; set; }

        /// <summary>
        /// 预定定金的总价
        /// </summary>
        public decimal Earnest { get; set; }

        /// <summary>
        /// 会员ID
        /// </summary>
        public int MemberId { get; set; }

        /// <summary>
        /// 会员姓名
        /// </summary>
        public string MemberName { get; set; }

        /// <summary>
        /// 会员手机
        /// </summary>
        public string MemberMobile { get; set; }
    }
}
