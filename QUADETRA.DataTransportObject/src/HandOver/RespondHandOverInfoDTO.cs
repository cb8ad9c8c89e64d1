/*
 * Describes a detailed hand-over report as a tree of data contracts. RespondHandOverInfoDTO holds
 * the report header as plain strings (cashier name, start and end time, duration) and nests a
 * RespondHandOverInfoBodyDTO with one property per report section. The item classes below give
 * each section's line items: every field is a RespondHandOverElementDTO keyed by snake_case names
 * such as total, cash, bank, card and online, and custom payment amounts go in a
 * RespondCustomElementDTO. Only members marked DataMember are read or written, and they use their
 * Name rather than the property name, so a property can be renamed without changing the wire
 * format, but editing a Name changes the key the data must carry.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.HandOver
{
    /// <summary>
    /// 查询交班情况详细
    /// </summary>
    [DataContract]
    public class RespondHandOverInfoDTO
    {        
        /// <summary>
        /// 交班详细
        /// </summary>
        [DataMember(Name = "body")]
        public RespondHandOverInfoBodyDTO Body { get; set; }

        /// <summary>
        /// 操作人
        /// </summary>
        [DataMember(Name = "cashier_name")]
        public string CashierName { get; set; }

        /// <summary>
        /// 交班开始时间
        /// </summary>
        [DataMember(Name = "start_time")]
        public string StartTime { get; set; }

        /// <summary>
        /// 交班接受时间
        /// </summary>
        [DataMember(Name = "end_time")]
        public string EndTime { get; set; }

        /// <summary>
        /// 运营时长
        /// </summary>
        [DataMember(Name = "duration")]
        public string Duration { get; set; }
    }


    /// <summary>
    /// No DataMember here sets IsRequired, so every section is optional: a key absent from the
    /// input leaves its property null, and code reading a section has to check for null before
    /// going deeper. The same key can mean different things at different levels; for example,
    /// "deposit" names a whole section here but only a single element inside
    /// RespondHandOverInfoFrontBusinessItemDTO. The item classes do not share one set of payment
    /// fields: the member recharge item has no card, the unsubscribe and refund items have no
    /// online, refund adds member_cash, and the non-operating income item keeps only total, cash,
    /// bank and custom.
    /// </summary>
    [DataContract]
    public class RespondHandOverInfoBodyDTO
    {
        /// <summary>
        /// 营业流水结【详细内容】
        /// </summary>
        [DataMember(Name = "confluence")]
        public RespondHandOverInfoConfluenceDTO Confluence { get; set; }

        /// <summary>
        /// 前厅业务统计【详细内容】
        /// </summary>
        [DataMember(Name = "front_business")]
        public RespondHandOverInfoFrontBusinessDTO FrontBusiness { get; set; }

        /// <summary>
        /// 会员卡充值【详细内容】
        /// </summary>
        [DataMember(Name = "member_recharge")]
        public RespondHandOverInfoMemberRechargeDTO MemberRecharge { get; set; }

        /// <summary>
        /// 押金收支【详细内容】
        /// </summary>
        [DataMember(Name = "deposit")]
        public RespondHandOverInfoDepositDTO Deposit { get; set; }

        /// <summary>
        /// 押金分离【详细内容】
        /// </summary>
        [DataMember(Name = "deposit_unsubscribe")]
        public RespondHandOverInfoDepositUnsubscribeDTO DepositUnsubscribe { get; set; }        

        /// <summary>
        /// 内部挂账统计表【详细内容】
        /// </summary>
        [DataMember(Name = "debt")]
        public RespondHandOverInfoDebtDTO Debt { get; set; }

        /// <summary>
        /// 退单退菜统计【详细内容】
        /// </summary>
        [DataMember(Name = "refund")]
        public RespondHandOverInfoRefundDTO Refund { get; set; }

        /// <summary>
        /// 非营业(收入项目)【详细内容】
        /// </summary>
        [DataMember(Name="nonoperating_income")]
        public RespondHandOverInfoNonoperatingIncomeDTO NonoperatingIncome { get; set; }

        /// <summary>
        /// 非营业(支出项目)【详细内容】
        /// </summary>
        [DataMember(Name="nonoperating_expend")]
        public RespondHandOverInfoNonoperatingExpendDTO NonoperatingExpend { get; set; }
            
    }
    /// <summary>
    /// 营业流水结【详细内容】
    /// </summary>
    [DataContract]
    public class RespondHandOverInfoConfluenceItemDTO
    {       
        /// <summary>
        /// 营业合计
        /// </summary>
        [DataMember(Name="total")]
        public RespondHandOverElementDTO Total { get; set; }
        /// <summary>
        /// 现金合计
        /// </summary>
        [DataMember(Name="total_cash")]
        public RespondHandOverElementDTO TotalCash { get; set; }

        /// <summary>
        /// 留存零钱
        /// </summary>
        [DataMember(Name="balance_cash")]
        public RespondHandOverElementDTO BalanceCash { get; set; }

        /// <summary>
        /// 留存金额
        /// </summary>
        [DataMember(Name="balance")]
        public RespondHandOverElementDTO Balance { get; set; }

        /// <summary>
        /// 交班留下
        /// </summary>
        [DataMember(Name="down_cash")]
        public RespondHandOverElementDTO DownCash { get; set; }

        /// <summary>
        /// 应交金额
        /// </summary>
        [DataMember(Name="up_cash")]
        public RespondHandOverElementDTO UpCash { get; set; }

        /// <summary>
        /// 发票
        /// </summary>
        [DataMember(Name="invoice")]
        public RespondHandOverElementDTO Invoice { get; set; }
        /// <summary>
        /// 现金
        /// </summary>
        [DataMember(Name="cash")]
        public RespondHandOverElementDTO Cash { get; set; }
        /// <summary>
        /// 银行卡
        /// </summary>
        [DataMember(Name="bank")]
        public RespondHandOverElementDTO Bank { get; set; }
        /// <summary>
        /// 刷卡
        /// </summary>
        [DataMember(Name="card")]
        public RespondHandOverElementDTO Card { get; set; }             
        /// <summary>
        /// 微信支付
        /// </summary>
        [DataMember(Name="online")]
        public RespondHandOverElementDTO Online { get; set; }
        /// <summary>
        /// 自定义支付费用
        /// </summary>
        [DataMember(Name="custom")]
        public RespondCustomElementDTO Custom { get; set; }
    }

    /// <summary>
    /// 前厅业务统计【详细内容】
    /// </summary>
    [DataContract]
    public class RespondHandOverInfoFrontBusinessItemDTO
    {
        /// <summary>
        /// 开台数
        /// </summary>
        [DataMember(Name="checked_order_sum")]
        public RespondHandOverElementDTO CheckedOrderSum { get; set; }

        /// <summary>
        /// 账面金额
        /// </summary>
        [DataMember(Name="total_consumption")]
        public RespondHandOverElementDTO TotalConsumption { get; set; }

        /// <summary>
        /// 应收金额 
        /// </summary>
        [DataMember(Name="total_realprice")]
        public RespondHandOverElementDTO TotalRealprice { get; set; }

        /// <summary>
        /// 押金消费
        /// </summary>
        [DataMember(Name="deposit")]
        public RespondHandOverElementDTO Deposit { get; set; }

        /// <summary>
        /// 会员挂账 
        /// </summary>
        [DataMember(Name="total_debt")]
        public RespondHandOverElementDTO TotalDebt { get; set; }

        /// <summary>
        /// 赠送金额
        /// </summary>
        [DataMember(Name="total_free")]
        public RespondHandOverElementDTO TotalFree { get; set; }

        /// <summary>
        /// 合计优惠
        /// </summary>
        [DataMember(Name="total_discount")]
        public RespondHandOverElementDTO TotalDiscount { get; set; }

        /// <summary>
        /// 抹零优惠
        /// </summary>
        [DataMember(Name="wipe_discount")]
        public RespondHandOverElementDTO WipeDiscount { get; set; }

        /// <summary>
        /// 会员优惠 
        /// </summary>
        [DataMember(Name="member_discount")]
        public RespondHandOverElementDTO MemberDiscount { get; set; }

        /// <summary>
        /// 特权扣减 
        /// </summary>
        [DataMember(Name="privilege_discount")]
        public RespondHandOverElementDTO PrivilegeDiscount { get; set; }

        /// <summary>
        /// 优惠券优惠
        /// </summary>
        [DataMember(Name="voucher_discount")]
        public RespondHandOverElementDTO VoucherDiscount { get; set; }

        /// <summary>
        /// 代金券优惠
        /// </summary>
        [DataMember(Name="cash_coupon_discount")]
        public RespondHandOverElementDTO CashCouponDiscount { get; set; }

        /// <summary>
        /// 自定义优惠
        /// </summary>
        [DataMember(Name="action_discount")]
        public RespondHandOverElementDTO ActionDiscount { get; set; }

        /// <summary>
        /// 收支平衡额 
        /// </summary>
        [DataMember(Name="trade_off")]
        public RespondHandOverElementDTO TradeOff { get; set; }

        /// <summary>
        /// 现金
        /// </summary>
        [DataMember(Name="cash")]
        public RespondHandOverElementDTO Cash { get; set; }

        /// <summary>
        /// 转账 
        /// </summary>
        [DataMember(Name="bank")]
        public RespondHandOverElementDTO Bank { get; set; }

        /// <summary>
        /// 刷卡
        /// </summary>
        [DataMember(Name="card")]
        public RespondHandOverElementDTO Card { get; set; }

        /// <summary>
        /// 微信支付
        /// </summary>
        [DataMember(Name="online")]
        public RespondHandOverElementDTO Online { get; set; }

        /// <summary>
        /// 自定义支付费用
        /// </summary>
        [DataMember(Name = "custom")]
        public RespondCustomElementDTO Custom { get; set; }

        /// <summary>
        /// 实际收入
        /// </summary>
        [DataMember(Name = "real_price")]
        public RespondHandOverElementDTO RealPrice { get; set; }
    }
    
    /// <summary>
    /// 会员卡充值【详细内容】
    /// </summary>
    [DataContract]
    public class RespondHandOverInfoMemberRechargeItemDTO
    {
        /// <summary>
        /// 充值总计
        /// </summary>
        [DataMember(Name="total")]
        public RespondHandOverElementDTO Total { get; set; }

        /// <summary>
        /// 充值金额
        /// </summary>
        [DataMember(Name="real")]
        public RespondHandOverElementDTO Real { get; set; }

        /// <summary>
        /// 买二赠一
        /// </summary>
        [DataMember(Name="gift")]
        public RespondHandOverElementDTO Gift { get; set; }

        /// <summary>
        /// 充值时折扣计算后赠送金额
        /// </summary>
        [DataMember(Name="rebates_gift")]
        public RespondHandOverElementDTO RebatesGift { get; set; }

        /// <summary>
        /// 现金充值
        /// </summary>
        [DataMember(Name="cash")]
        public RespondHandOverElementDTO Cash { get; set; }

        /// <summary>
        /// 转账充值
        /// </summary>
        [DataMember(Name="bank")]
        public RespondHandOverElementDTO Bank { get; set; }

        /// <summary>
        /// 微信支付
        /// </summary>
        [DataMember(Name="online")]
        public RespondHandOverElementDTO Online { get; set; }

        /// <summary>
        /// 自定义支付费用
        /// </summary>
        [DataMember(Name = "custom")]
        public RespondCustomElementDTO Custom { get; set; }
    }

    /// <summary>
    /// 押金收支【详细内容】
    /// </summary>
    [DataContract]
    public class RespondHandOverInfoDepositItemDTO
    {
        /// <summary>
        /// 押金合计
        /// </summary>
        [DataMember(Name="total")]
        public RespondHandOverElementDTO Total { get; set; }

        /// <summary>
        /// 现金
        /// </summary>
        [DataMember(Name="cash")]
        public RespondHandOverElementDTO Cash { get; set; }

        /// <summary>
        /// 银行卡
        /// </summary>
        [DataMember(Name="bank")]
        public RespondHandOverElementDTO Bank { get; set; }

        /// <summary>
        /// 刷卡
        /// </summary>
        [DataMember(Name="card")]
        public RespondHandOverElementDTO Card { get; set; }

        /// <summary>
        /// 微信支付
        /// </summary>
        [DataMember(Name="online")]
        public RespondHandOverElementDTO Online { get; set; }

        /// <summary>
        /// 自定义支付费用
        /// </summary>
        [DataMember(Name = "custom")]
        public RespondCustomElementDTO Custom { get; set; }
    }

    /// <summary>
    /// 押金收支【餐桌外押金退订】
    /// </summary>
    [DataContract]
    public class RespondHandOverInfoDepositUnsubscribeItemDTO
    { 
        /// <summary>
        /// 退回押金合计
        /// </summary>
        [DataMember(Name="total")]
        public RespondHandOverElementDTO Total { get; set; }

        /// <summary>
        /// 现金
        /// </summary>
        [DataMember(Name="cash")]
        public RespondHandOverElementDTO Cash { get; set; }

        /// <summary>
        /// 银行卡
        /// </summary>
        [DataMember(Name="bank")]
        public RespondHandOverElementDTO Bank { get; set; }

        /// <summary>
        /// 刷卡
        /// </summary>
        [DataMember(Name="card")]
        public RespondHandOverElementDTO Card { get; set; }

        /// <summary>
        /// 自定义支付费用
        /// </summary>
        [DataMember(Name = "custom")]
        public RespondCustomElementDTO Custom { get; set; }
    }

    /// <summary>
    /// 退单退菜统计【三级分类统计】
    /// </summary>
    [DataContract]
    public class RespondHandOverInfoRefundItemDTO
    {
        /// <summary>
        /// 退款总计
        /// </summary>
        [DataMember(Name="total")]
        public RespondHandOverElementDTO Total { get; set; }

        /// <summary>
        /// 现金
        /// </summary>
        [DataMember(Name="cash")]
        public RespondHandOverElementDTO Cash { get; set; }

        /// <summary>
        /// 银行卡
        /// </summary>
        [DataMember(Name="bank")]
        public RespondHandOverElementDTO Bank { get; set; }

        /// <summary>
        /// 刷卡
        /// </summary>
        [DataMember(Name="card")]
        public RespondHandOverElementDTO Card { get; set; }

        /// <summary>
        /// 会员卡
        /// </summary>
        [DataMember(Name="member_cash")]
        public RespondHandOverElementDTO MemberCash { get; set; }

        /// <summary>
        /// 自定义支付费用
        /// </summary>
        [DataMember(Name = "custom")]
        public RespondCustomElementDTO Custom { get; set; }
    }

    /// <summary>
    /// 非营业(收入项目)
    /// </summary>
    [DataContract]
    public class RespondHandOverInfoNonoperatingIncomeItemDTO
    {
        /// <summary>
        /// 非营业收入总计
        /// </summary>
        [DataMember(Name="total")]
        public RespondHandOverElementDTO Total { get; set; }

        /// <summary>
        /// 现金
        /// </summary>
        [DataMember(Name="cash")]
        public RespondHandOverElementDTO Cash { get; set; }

        /// <summary>
        /// 银行卡
        /// </summary>
        [DataMember(Name="bank")]
        public RespondHandOverElementDTO Bank { get; set; }

        /// <summary>
        /// 自定义支付费用
        /// </summary>
        [DataMember(Name="custom")]
        public RespondCustomElementDTO Custom { get; set; }
    }
   
}
