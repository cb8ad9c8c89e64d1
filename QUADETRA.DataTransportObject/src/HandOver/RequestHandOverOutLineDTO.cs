namespace LorveZo.DataTransportObject.HandOver
{
    /// <summary>
    /// 交班轻断网时参数
    /// </summary>
    public class RequestHandOverOutLineDTO
    {
        /// <summary>
        /// DownCash 交班留下现金
        /// </summary>
        [SerializerJosn("down_cash", true)]
        public string RemainMoney { get; set; }

        /// <summary>
        /// UpCash 交班上交现金
        /// </summary>
        [SerializerJosn("up_cash", true)]
        public string SubmitMoney { get; set; }

        /// <summary>
        /// 营业流水打印
        /// </summary>
        [SerializerJosn("confluence", true)]
        public int Confluence { get; set; }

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
        /// 押金收支打印
        /// </summary>
        [SerializerJosn("deposit", true)]
        public int Deposit { get; set; }

        /// <summary>
        /// 内部挂账打印
        /// </summary>
        [SerializerJosn("debt", true)]
        public int Debt { get; set; }

        /// <summary>
        /// 退单退菜打印
        /// </summary>
        [SerializerJosn("refund", true)]
        public int Refund { get; set; }

        /// <summary>
        /// 非营业收支打印
        /// </summary>
        [SerializerJosn("nonoperating", true)]
        public int Nonoperating { get; set; }

        /// <summary>
        /// 商品功能数据
        /// </summary>
        [SerializerJosn("goods_induce", true)]
        public int GoodsInduce { get; set; }

        /// <summary>
        /// 是否包含餐桌外卖
        /// </summary>
        [SerializerJosn("wrap", true)]
        public int Wrap { get; set; }
    }
}
