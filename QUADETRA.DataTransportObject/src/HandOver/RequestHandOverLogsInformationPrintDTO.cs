/*
 * Selects which sections of one hand-over record go into a printout: ID picks the record and each
 * bool switches one section on or off, keyed by the snake_case name in its SerializerJosn tag.
 */
namespace LorveZo.DataTransportObject.HandOver
{    
    /// <summary>
    /// The section flags here are bool, but RequestHandOverTodayStatisticsPrintDTO uses int for
    /// most of the same keys, so values need converting when moved between them; goods_induce and
    /// wrap have no flag in this class.
    /// </summary>
    public class RequestHandOverLogsInformationPrintDTO
    {
        [SerializerJosn("id", true)]
        public string ID { get; set; }

        /// <summary>
        /// 营业流水打印
        /// </summary>
        [SerializerJosn("confluence", true)]
        public bool Confluence { get; set; }

        /// <summary>
        /// 内部挂账打印
        /// </summary>
        [SerializerJosn("debt", true)]
        public bool Debt { get; set; }
      
        /// <summary>
        /// 押金收支打印
        /// </summary>
        [SerializerJosn("deposit", true)]
        public bool Deposit { get; set; }

        /// <summary>
        /// 前厅业务打印
        /// </summary>
        [SerializerJosn("front_business", true)]
        public bool FrontBusiness { get; set; }

        /// <summary>
        /// 会员充值打印
        /// </summary>
        [SerializerJosn("member_recharge", true)]
        public bool MemberRecharge { get; set; }
        
        /// <summary>
        /// 非营业收支打印
        /// </summary>
        [SerializerJosn("nonoperating", true)]
        public bool Nonoperating { get; set; }

        /// <summary>
        /// 退单退菜打印
        /// </summary>
        [SerializerJosn("refund", true)]
        public bool Refund { get; set; }
    }
}
