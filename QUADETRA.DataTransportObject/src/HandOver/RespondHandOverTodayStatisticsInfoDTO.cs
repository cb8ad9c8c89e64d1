using System.Runtime.Serialization;
namespace LorveZo.DataTransportObject.HandOver
{
    /// <summary>
    /// 数据外层类
    /// </summary>
    [DataContract]
    public class RespondHandOverTodayStatisticsInfoDTO
    {
        /// <summary>
        /// body集合
        /// </summary>
        [DataMember(Name = "body")]
        public RespondHandOverTodayStatisticsInfoBobyDTO Boby { get; set; }
    }

    /// <summary>
    /// 类别
    /// </summary>
    [DataContract]
    public class RespondHandOverTodayStatisticsInfoBobyDTO
    {
        /// <summary>
        /// 收银统计
        /// </summary>
        [DataMember(Name = "confluence")]
        public RespondHandOverTodayStatisticsInfoConfluenceDTO Confluence { get; set; }

        /// <summary>
        /// 前台业务
        /// </summary>
        [DataMember(Name = "front_business")]
        public RespondHandOverTodayStatisticsInfoFrontBusinessDTO FrontBusiness { get; set; }

        /// <summary>
        /// 会员充值
        /// </summary>
        [DataMember(Name = "member_recharge")]
        public RespondHandOverTodayStatisticsInfoMemberRechargeDTO MemberRecharge { get; set; }

        /// <summary>
        /// 押金明细
        /// </summary>
        [DataMember(Name = "deposit")]
        public RespondHandOverTodayStatisticsInfoDepositDTO Deposit { get; set; }

        /// <summary>
        /// 退还押金明细
        /// </summary>
        [DataMember(Name = "deposit_unsubscribe")]
        public RespondHandOverTodayStatisticsInfoDepositUnsubscribeDTO DepositUnsubscribe { get; set; }

        /// <summary>
        /// 欠款明细
        /// </summary>
        [DataMember(Name = "debt")]
        public RespondHandOverTodayStatisticsInfoDebtDTO Debt { get; set; }

        /// <summary>        
        /// 退款明细
        /// </summary>
        [DataMember(Name = "refund")]
        public RespondHandOverTodayStatisticsInfoRefundDTO Refund { get; set; }

        /// <summary>        
        /// 营业外收入
        /// </summary>
        [DataMember(Name = "nonoperating_income")]
        public RespondHandOverTodayStatisticsInfoNonoperatingIncomeDTO NonoperatingIncome { get; set; }

        /// <summary>        
        /// 营业外支出
        /// </summary>
        [DataMember(Name = "nonoperating_expend")]
        public RespondHandOverTodayStatisticsInfoNonoperatingExpendDTO NonoperatingExpend { get; set; }
    }

    /// <summary>
    /// 收银统计
    /// </summary>
    [DataContract]
    public class RespondHandOverTodayStatisticsInfoConfluenceItemDTO
    {
        /// <summary>
        /// 收款统计-应收总额
        /// </summary>
        [DataMember(Name = "total")]
        public RespondHandOverElementDTO Total { get; set; }

        /// <summary>
        /// 收银统计-找零
        /// </summary>
        [DataMember(Name = "balance")]
        public RespondHandOverElementDTO Balance { get; set; }

        /// <summary>
        /// 收银统计-发票
        /// </summary>
        [DataMember(Name = "invoice")]
        public RespondHandOverElementDTO Invoice { get; set; }

        /// <summary>
        /// 收银统计-现金
        /// </summary>

        [DataMember(Name = "cash")]
        public RespondHandOverElementDTO Cash { get; set; }

        /// <summary>
        /// 收银统计-银行
        /// </summary>
        [DataMember(Name = "bank")]
        public RespondHandOverElementDTO Bank { get; set; }

        /// <summary>
        /// 收银统计-银行卡
        /// </summary>
        [DataMember(Name = "card")]
        public RespondHandOverElementDTO Card { get; set; }

        /// <summary>
        /// 收银统计-网上支付
        /// </summary>
        [DataMember(Name = "online")]
        public RespondHandOverElementDTO Online { get; set; }

        /// <summary>
        /// 收银统计-自定义支付
        /// </summary>
        [DataMember(Name = "custom")]
        public RespondCustomElementDTO Custom { get; set; }
    }

    /// <summary>
    /// 前台业务
    /// </summary>
    [DataContract]
    public class RespondHandOverTodayStatisticsInfoFrontBusinessItemDTO
    {
        /// <summary>
        /// 前台业务-已结单数量
        /// </summary>
        [DataMember(Name = "checked_order_sum")]
        public RespondHandOverElementDTO CheckedOrderSum { get; set; }

        /// <summary>
        /// 前台业务-应收消费
        /// </summary>
        [DataMember(Name = "total_consumption")]
        public RespondHandOverElementDTO TotalConsumption { get; set; }

        /// <summary>
        /// 前台业务-实收
        /// </summary>
        [DataMember(Name = "total_realprice")]
        public RespondHandOverElementDTO TotalRealprice { get; set; }

        /// <summary>
        /// 前台业务-押金
        /// </summary>
        [DataMember(Name = "deposit")]
        public RespondHandOverElementDTO Deposit { get; set; }

        /// <summary>
        /// 前台业务-欠款
        /// </summary>
        [DataMember(Name = "total_debt")]
        public RespondHandOverElementDTO TotalDebt { get; set; }

        /// <summary>
        /// 前台业务-全单免单
        /// </summary>
        [DataMember(Name = "total_free")]
        public RespondHandOverElementDTO TotalFree { get; set; }

        /// <summary>
        /// 前台业务-消费折扣
        /// </summary>
        [DataMember(Name = "total_discount")]
        public RespondHandOverElementDTO TotalDiscount { get; set; }

        /// <summary>
        /// 前台业务-抹零折扣
        /// </summary>
        [DataMember(Name = "wipe_discount")]
        public RespondHandOverElementDTO WipeDiscount { get; set; }

        /// <summary>
        /// 前台业务-会员折扣
        /// </summary>
        [DataMember(Name = "member_discount")]
        public RespondHandOverElementDTO MemberDiscount { get; set; }

        /// <summary>
        /// 前台业务-特权折扣
        /// </summary>
        [DataMember(Name = "privilege_discount")]
        public RespondHandOverElementDTO PrivilegeDiscount { get; set; }

        /// <summary>
        /// 前台业务-活动折扣
        /// </summary>
        [DataMember(Name = "action_discount")]
        public RespondHandOverElementDTO ActionDiscount { get; set; }

        /// <summary>
        /// 前台业务-偶数抹零折扣
        /// </summary>
        [DataMember(Name = "trade_off")]
        public RespondHandOverElementDTO TradeOff { get; set; }

        /// <summary>
        /// 前台业务-现金支付
        /// </summary>
        [DataMember(Name = "cash")]
        public RespondHandOverElementDTO Cash { get; set; }

        /// <summary>
        /// 前台业务-银行
        /// </summary>
        [DataMember(Name = "bank")]
        public RespondHandOverElementDTO Bank { get; set; }

        /// <summary>
        /// 前台业务-银行卡支付
        /// </summary>
        [DataMember(Name = "card")]
        public RespondHandOverElementDTO Card { get; set; }

        /// <summary>
        /// 前台业务-网上支付
        /// </summary>
        [DataMember(Name = "online")]
        public RespondHandOverElementDTO Online { get; set; }

        /// <summary>
        /// 前台业务-自定义支付
        /// </summary>
        [DataMember(Name = "custom")]
        public RespondCustomElementDTO Custom { get; set; }

        /// <summary>
        /// 前台业务-支付总额
        /// </summary>        
        [DataMember(Name = "real_price")]
        public RespondHandOverElementDTO RealPrice { get; set; }
    }

    /// <summary>
    /// 会员充值
    /// </summary>
    [DataContract]
    public class RespondHandOverTodayStatisticsInfoMemberRechargeItemDTO
    {
        /// <summary>
        /// 会员充值-充值总额
        /// </summary>
        [DataMember(Name = "total")]
        public RespondHandOverElementDTO Total { get; set; }

        /// <summary>
        /// 会员充值-实充
        /// </summary>
        [DataMember(Name = "real")]
        public RespondHandOverElementDTO Real { get; set; }

        /// <summary>
        /// 会员充值-赠送
        /// </summary>
        [DataMember(Name = "gift")]
        public RespondHandOverElementDTO Gift { get; set; }

        /// <summary>
        /// 会员充值-优惠赠送
        /// </summary>
        [DataMember(Name = "rebates_gift")]
        public RespondHandOverElementDTO RebatesGift { get; set; }
      
        /// <summary>
        /// 会员充值-现金支付
        /// </summary>
        [DataMember(Name = "cash")]
        public RespondHandOverElementDTO Cash { get; set; }

        /// <summary>
        /// 会员充值-银行卡支付
        /// </summary>
        [DataMember(Name = "bank")]
        public RespondHandOverElementDTO Bank { get; set; }

        /// <summary>
        /// 会员充值-网上支付
        /// </summary>
        [DataMember(Name = "online")]
        public RespondHandOverElementDTO Online { get; set; }

        /// <summary>
        /// 会员充值-自定义支付
        /// </summary>
        [DataMember(Name = "custom")]
        public RespondCustomElementDTO Custom { get; set; }
    }

    /// <summary> 
    /// 押金明细
    /// </summary>
    [DataContract]
    public class RespondHandOverTodayStatisticsInfoDepositItemDTO
    {
        /// <summary>
        /// 押金明细-押金总额
        /// </summary>
        [DataMember(Name = "total")]
        public RespondHandOverElementDTO Total { get; set; }

        /// <summary>
        /// 押金明细-现金支付
        /// </summary>
        [DataMember(Name = "cash")]
        public RespondHandOverElementDTO Cash { get; set; }

        /// <summary>
        /// 押金明细-银行支付
        /// </summary>
        [DataMember(Name = "bank")]
        public RespondHandOverElementDTO Bank { get; set; }

        /// <summary>
        /// 押金明细-银行卡支付
        /// </summary>
        [DataMember(Name = "card")]
        public RespondHandOverElementDTO Card { get; set; }

        /// <summary>
        /// 押金明细-网上支付
        /// </summary>
        [DataMember(Name = "online")]
        public RespondHandOverElementDTO Online { get; set; }

        /// <summary>
        /// 押金明细-自定义支付
        /// </summary>
        [DataMember(Name = "custom")]
        public RespondCustomElementDTO Custom { get; set; }
    }

    /// <summary>
    /// 退还押金明细
    /// </summary>
    [DataContract]
    public class RespondHandOverTodayStatisticsInfoDepositUnsubscribeItemDTO
    {
        /// <summary>
        /// 押金退还明细-押金退还总额
        /// </summary>
        [DataMember(Name = "total")]
        public RespondHandOverElementDTO Total { get; set; }

        /// <summary>
        /// 押金退还明细-现金支付
        /// </summary>
        [DataMember(Name = "cash")]
        public RespondHandOverElementDTO Cash { get; set; }

        /// <summary>
        /// 押金退还明细-银行支付
        /// </summary>
        [DataMember(Name = "bank")]
        public RespondHandOverElementDTO Bank { get; set; }

        /// <summary>
        /// 押金退还明细-银行卡支付
        /// </summary>
        [DataMember(Name = "card")]
        public RespondHandOverElementDTO Card { get; set; }

        /// <summary>
        /// 押金退还明细-自定义支付
        /// </summary>
        [DataMember(Name = "custom")]
        public RespondCustomElementDTO Custom { get; set; }
    }

    /// <summary>
    /// 欠款明细
    /// </summary>
    [DataContract]
    public class RespondHandOverTodayStatisticsInfoDebtItemDTO
    {
        /// <summary>
        /// 欠款明细-欠款总额
        /// </summary>
        [DataMember(Name = "sum")]
        public RespondHandOverElementDTO Sum { get; set; }

        /// <summary>
        /// 欠款明细-还款总额
        /// </summary>
        [DataMember(Name = "total")]
        public RespondHandOverElementDTO Total { get; set; }

        /// <summary>
        /// 欠款明细-现金支付
        /// </summary>
        [DataMember(Name = "cash")]
        public RespondHandOverElementDTO Cash { get; set; }

        /// <summary>
        /// 欠款明细-银行支付
        /// </summary>
        [DataMember(Name = "bank")]
        public RespondHandOverElementDTO Bank { get; set; }

        /// <summary>
        /// 欠款明细-银行卡支付
        /// </summary>
        [DataMember(Name = "card")]
        public RespondHandOverElementDTO Card { get; set; }

        /// <summary>
        /// 欠款明细-网上支付
        /// </summary>
        [DataMember(Name = "online")]
        public RespondHandOverElementDTO Online { get; set; }
    }

    /// <summary>
    /// 退款明细
    /// </summary>
    [DataContract]
    public class RespondHandOverTodayStatisticsInfoRefundItemDTO
    {
        /// <summary>
        /// 退款明细-退款总额
        /// </summary>
        [DataMember(Name = "total")]
        public RespondHandOverElementDTO Total { get; set; }

        /// <summary>
        /// 退款明细-现金支付
        /// </summary>
        [DataMember(Name = "cash")]
        public RespondHandOverElementDTO Cash { get; set; }

        /// <summary>
        /// 退款明细-银行支付
        /// </summary>
        [DataMember(Name = "bank")]
        public RespondHandOverElementDTO Bank { get; set; }

        /// <summary>
        /// 退款明细-银行卡支付
        /// </summary>
        [DataMember(Name = "card")]
        public RespondHandOverElementDTO Card { get; set; }

        /// <summary>
        /// 退款明细-自定义支付
        /// </summary>
        [DataMember(Name = "custom")]
        public RespondCustomElementDTO Custom { get; set; }
    }

    /// <summary>
    /// 营业外收入
    /// </summary>
    [DataContract]
    public class RespondHandOverTodayStatisticsInfoNonoperatingIncomeItemDTO
    {
        /// <summary>        
        /// 营业外收入-总额
        /// </summary>
        [DataMember(Name = "total")]
        public RespondHandOverElementDTO Total { get; set; }

        /// <summary>
        /// 营业外收入-现金
        /// </summary>
        [DataMember(Name = "cash")]
        public RespondHandOverElementDTO Cash { get; set; }

        /// <summary>
        /// 营业外收入-银行支付
        /// </summary>
        [DataMember(Name = "bank")]
        public RespondHandOverElementDTO Bank { get; set; }

        /// <summary>
        /// 营业外收入-自定义支付
        /// </summary>
        [DataMember(Name = "custom")]
        public RespondCustomElementDTO Custom { get; set; }
    }

    /// <summary>
    /// 营业外支出
    /// </summary>
    [DataContract]
    public class RespondHandOverTodayStatisticsInfoNonoperatingExpendItemDTO
    {
        /// <summary>
        /// 营业外支出-总额
        /// </summary>
        [DataMember(Name = "total")]
        public RespondHandOverElementDTO Total { get; set; }

        /// <summary>
        /// 营业外支出-现金
        /// </summary>
        [DataMember(Name = "cash")]
        public RespondHandOverElementDTO Cash { get; set; }

        /// <summary>
        /// 营业外支出-银行支付
        /// </summary>
        [DataMember(Name = "bank")]
        public RespondHandOverElementDTO Bank { get; set; }

        /// <summary>
        /// 营业外支出-自定义支付
        /// </summary>
        [DataMember(Name = "custom")]
        public RespondCustomElementDTO Custom { get; set; }
    }
}
