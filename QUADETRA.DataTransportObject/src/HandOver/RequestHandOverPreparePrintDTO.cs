namespace LorveZo.DataTransportObject.HandOver
{
    /// <summary>
    /// All flags here are int, and the same keys in RequestHandOverLogsInformationPrintDTO are
    /// bool. Keep each type as it stands when copying fields between these classes.
    /// </summary>
    public class RequestHandOverPreparePrintDTO
    {
        /// <summary>
        /// 营业流水打印
        /// </summary>
        [SerializerJosn("confluence", true)]
        public int Confluence { get; set; }

        /// <summary>
        /// 内部挂账打印
        /// </summary>
        [SerializerJosn("debt", true)]
        public int Debt { get; set; }

        /// <summary>
        /// 押金收支打印
        /// </summary>
        [SerializerJosn("deposit", true)]
        public int Deposit { get; set; }

        /// <summary>
        /// 前厅业务打印
        /// </summary>
        [SerializerJosn("front_business", true)]
        public int FrontBusiness { get; set; }

        /// <summary>
        /// 会员充值打印
        /// </summary>
        [SerializerJosn("member_recharge", true)]
        public int MemberRecharge { get; set; }

        /// <summary>
        /// 非营业收支打印
        /// </summary>
        [SerializerJosn("nonoperating", true)]
        public int Nonoperating { get; set; }

        /// <summary>
        /// 退单退菜打印
        /// </summary>
        [SerializerJosn("refund", true)]
        public int Refund { get; set; }

        /// <summary>
        /// 是否包含餐桌外卖
        /// </summary>
        [SerializerJosn("wrap", true)]
        public int Wrap { get; set; }

        /// <summary>
        /// 商品盈亏
        /// </summary>
        [SerializerJosn("goods_induce", true)]
        public int GoodsInduce { get; set; }
    }
}
