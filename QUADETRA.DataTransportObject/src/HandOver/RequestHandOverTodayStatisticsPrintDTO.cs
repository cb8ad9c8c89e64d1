/*
 * Flags which sections go into a printout of today's hand-over statistics, one flag per section
 * key and no record ID.
 */
namespace LorveZo.DataTransportObject.HandOver
{
    /// <summary>
    /// The flag types are mixed: Refund and Wrap are bool while the other six are int, so whatever
    /// fills this object must set each flag in its own type; goods_induce, which the prepare-print
    /// and offline requests carry, has no flag here.
    /// </summary>
    public class RequestHandOverTodayStatisticsPrintDTO
    {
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
        public bool Refund { get; set; }

        /// <summary>
        /// 非营业收支打印
        /// </summary>
        [SerializerJosn("nonoperating", true)]
        public int Nonoperating { get; set; }

        /// <summary>
        /// 是否包含餐桌外卖
        /// </summary>
        [SerializerJosn("wrap", true)]
        public bool Wrap { get; set; }
    }
}
