using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.HandOver
{
    /// <summary>
    /// 数据外层类
    /// </summary>
    [DataContract]
    public class RespondHandOverTodayStatisticsInitDTO
    {
        /// <summary>
        /// 收银员姓名
        /// </summary>
        [DataMember(Name = "cashier_name")]
        public string CashierName { get; set; }

        /// <summary>
        /// 开始时间|18:16:00
        /// </summary>
        [DataMember(Name = "start_time")]
        public string StartTime { get; set; }

        /// <summary>
        /// 结束时间|18:16:00
        /// </summary>
        [DataMember(Name = "end_time")]
        public string EndTime { get; set; }

        /// <summary>
        /// 开始日期
        /// </summary>
        [DataMember(Name = "start_date")]
        public string StartDate { get; set; }

        /// <summary>
        /// 结束日期
        /// </summary>
        [DataMember(Name = "end_date")]
        public string EndDate { get; set; }

        /// <summary>
        /// 时长
        /// </summary>
        [DataMember(Name = "duration")]
        public string Duration { get; set; }

        /// <summary>
        /// body集合
        /// </summary>
        [DataMember(Name = "body")]
        public RespondHandOverTodayStatisticsInitBodyDTO Body { get; set; }
    }

    /// <summary>
    /// 父元素数据
    /// </summary>
    [DataContract]
    public class RespondHandOverTodayStatisticsInitBodyDTO
    {
        /// <summary>
        /// 子元素数据
        /// </summary>
        [DataMember(Name = "survey")]
        public RespondHandOverTodayStatisticsInitSurveyDTO Survey { get; set; }
    }

    /// <summary>
    /// 子元素数据字段
    /// </summary>
    [DataContract]
    public class RespondHandOverTodayStatisticsInitBodyItemDTO
    {
        /// <summary>
        /// 收款统计-找零
        /// </summary>
        [DataMember(Name = "balance")]
        public RespondHandOverElementDTO Balance { get; set; }

        /// <summary>
        /// 收款统计-应收总额
        /// </summary>
        [DataMember(Name = "total")]
        public RespondHandOverElementDTO Total { get; set; }

        /// <summary>
        /// 收款统计-发票
        /// </summary>
        [DataMember(Name = "invoice")]
        public RespondHandOverElementDTO Invoice { get; set; }

        /// <summary>
        /// 收款统计-备用金上交|下交
        /// </summary>
        [DataMember(Name = "up_cash")]
        public RespondHandOverElementDTO UpCash { get; set; }

        /// <summary>
        /// 收款统计-备用金下交|上交
        /// </summary>
        [DataMember(Name = "down_cash")]
        public RespondHandOverElementDTO DownCash { get; set; }

        /// <summary>
        /// 收款统计-现金
        /// </summary>

        [DataMember(Name = "cash")]
        public RespondHandOverElementDTO Cash { get; set; }

        /// <summary>
        /// 收款统计-银行
        /// </summary>
        [DataMember(Name = "bank")]
        public RespondHandOverElementDTO Bank { get; set; }

        /// <summary>
        /// 收款统计-银行卡
        /// </summary>
        [DataMember(Name = "card")]
        public RespondHandOverElementDTO Card { get; set; }

        /// <summary>
        /// 收款统计-网上支付
        /// </summary>
        [DataMember(Name = "online")]
        public RespondHandOverElementDTO Online { get; set; }

        /// <summary>
        /// 收款统计-自定义支付
        /// </summary>
        [DataMember(Name = "custom")]
        public RespondCustomElementDTO Custom { get; set; }

        /// <summary>
        /// 前台业务-消费|前台业务-实收
        /// </summary>
        [DataMember(Name = "front_business_real_price")]
        public RespondHandOverElementDTO FrontBusinessRealPrice { get; set; }

        /// <summary>
        /// 会员充值-实充
        /// </summary>
        [DataMember(Name = "member_recharge_real")]
        public RespondHandOverElementDTO MemberRechargeReal { get; set; }

        /// <summary>
        /// 押金收支统计-押金总额
        /// </summary>
        [DataMember(Name = "deposit_total")]
        public RespondHandOverElementDTO DepositTotal { get; set; }

        /// <summary>
        /// 押金退还统计-押金退还总额
        /// </summary>
        [DataMember(Name = "deposit_unsubscribe_total")]
        public RespondHandOverElementDTO DepositUnsubscribeTotal { get; set; }

        /// <summary>
        /// 欠款|欠款新增总额
        /// </summary>
        [DataMember(Name = "debt_total")]
        public RespondHandOverElementDTO DebtTotal { get; set; }

        /// <summary>
        /// 退款统计-退款总额
        /// </summary>
        [DataMember(Name = "refund_total")]
        public RespondHandOverElementDTO RefundTotal { get; set; }

        /// <summary>
        /// 营业收支统计-营业外收入
        /// </summary>
        [DataMember(Name = "nonoperating_income_total")]
        public RespondHandOverElementDTO NonoperatingIncomeTotal { get; set; }

        /// <summary>
        /// 营业收支统计-营业外支出
        /// </summary>
        [DataMember(Name = "nonoperating_expend")]
        public RespondHandOverElementDTO NonoperatingExpend { get; set; }

        /// <summary>
        /// 未完成单数
        /// </summary>
        [DataMember(Name = "no_done_total_price")]
        public RespondHandOverElementDTO NodonetotalPrice { get; set; }
    }
}
