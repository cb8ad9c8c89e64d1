/*
 * Data contracts for the detail of a shift handover log, with each DataMember name giving the
 * snake_case key that a property is read from and written under. HandOverLogDetailModel and
 * BodyDetail carry the same nine report sections, each typed by a using alias onto a HandOver
 * response DTO, so a section's property name and type read alike. Only HandOverLogDetailModel adds
 * a PrintSetting. PrintSetting holds one bool per printable part, keyed to match the section keys
 * except that it has one nonoperating key and none for deposit_unsubscribe.
 */
using System.Runtime.Serialization;
using Confluence = LorveZo.DataTransportObject.HandOver.RespondHandOverInfoConfluenceDTO;
using FrontBusiness = LorveZo.DataTransportObject.HandOver.RespondHandOverInfoFrontBusinessDTO;
using MemberRecharge = LorveZo.DataTransportObject.HandOver.RespondHandOverInfoMemberRechargeDTO;
using Deposit = LorveZo.DataTransportObject.HandOver.RespondHandOverInfoDepositDTO;
using DepositUnsubscribe = LorveZo.DataTransportObject.HandOver.RespondHandOverInfoDepositUnsubscribeDTO;
using Debt = LorveZo.DataTransportObject.HandOver.RespondHandOverInfoDebtDTO;
using Refund = LorveZo.DataTransportObject.HandOver.RespondHandOverInfoRefundDTO;
using NonoperatingIncome = LorveZo.DataTransportObject.HandOver.RespondHandOverInfoNonoperatingIncomeDTO;
using NonoperatingExpend = LorveZo.DataTransportObject.HandOver.RespondHandOverInfoNonoperatingExpendDTO;

namespace WpfClient.Modules.HandOver.Model
{
    #region HandOverLogDetailModel

    /// <summary>
    /// 交班日志详情Model
    /// </summary>
    [DataContract()]
    public class HandOverLogDetailModel
    {
        /// <summary>
        /// 消费总计
        /// </summary>
        [DataMember(Name = "confluence")]
        public Confluence Confluence { get; set; }
        /// <summary>
        /// 前台收款
        /// </summary>
        [DataMember(Name = "front_business")]
        public FrontBusiness FrontBusiness { get; set; }
        /// <summary>
        /// 充值卡
        /// </summary>
        [DataMember(Name = "member_recharge")]
        public MemberRecharge MemberRecharge { get; set; }
        /// <summary>
        /// 押金收款
        /// </summary>             
        [DataMember(Name = "deposit")]
        public Deposit Deposit { get; set; }
        /// <summary>
        /// 押金退款统计                         
        /// </summary>              
        [DataMember(Name = "deposit_unsubscribe")]
        public DepositUnsubscribe DepositUnsubscribe { get; set; }
        /// <summary>
        /// 账务收款统计                 
        /// </summary>            
        [DataMember(Name = "debt")]
        public Debt Debt { get; set; }
        /// <summary>
        /// 会员退款统计                 
        /// </summary>          
        [DataMember(Name = "refund")]
        public Refund Refund { get; set; }
        /// <summary>
        /// 营业循环外其他收入           
        /// </summary>           
        [DataMember(Name = "nonoperating_income")]
        public NonoperatingIncome NonoperatingIncome { get; set; }
        /// <summary>
        /// 营业循环外其他费用          
        /// </summary>              
        [DataMember(Name = "nonoperating_expend")]
        public NonoperatingExpend NonoperatingExpend { get; set; }
        /// <summary>
        /// 打印设置
        /// </summary>
        [DataMember(Name = "print_setting")]
        public PrintSetting PrintSetting { get; set; }
    }

    /// <summary>
    /// 交班日志详情正文Model
    /// </summary>
    [DataContract()]
    public class BodyDetail
    {
        /// <summary>
        /// 消费总计
        /// </summary>
        [DataMember(Name = "confluence")]
        public Confluence Confluence { get; set; }
        /// <summary>
        /// 前台收款
        /// </summary>
        [DataMember(Name = "front_business")]
        public FrontBusiness FrontBusiness { get; set; }
        /// <summary>
        /// 充值卡
        /// </summary>
        [DataMember(Name = "member_recharge")]
        public MemberRecharge MemberRecharge { get; set; }
        /// <summary>
        /// 押金收款
        /// </summary>             
        [DataMember(Name = "deposit")]
        public Deposit Deposit { get; set; }
        /// <summary>
        /// 押金退款统计                         
        /// </summary>              
        [DataMember(Name = "deposit_unsubscribe")]
        public DepositUnsubscribe DepositUnsubscribe { get; set; }
        /// <summary>
        /// 账务收款统计                 
        /// </summary>            
        [DataMember(Name = "debt")]
        public Debt Debt { get; set; }
        /// <summary>
        /// 会员退款统计                 
        /// </summary>          
        [DataMember(Name = "refund")]
        public Refund Refund { get; set; }
        /// <summary>
        /// 营业循环外其他收入           
        /// </summary>           
        [DataMember(Name = "nonoperating_income")]
        public NonoperatingIncome NonoperatingIncome { get; set; }
        /// <summary>
        /// 营业循环外其他费用          
        /// </summary>              
        [DataMember(Name = "nonoperating_expend")]
        public NonoperatingExpend NonoperatingExpend { get; set; }
    }

    /// <summary>
    /// 报表打印是否显示,为了前台设置
    /// </summary>
    [DataContract()]
    public class PrintSetting {
        /// <summary>
        /// Same key as the confluence section, so a flag and the section it relates to line up by
        /// name. Like every flag here, it stays false when the key is absent on deserialization,
        /// because no member is marked IsRequired.
        /// </summary>
        [DataMember(Name = "confluence")]
        public bool Confluence { get; set; }
        /// <summary>
        /// Pairs with the debt section key; a payload that omits this key leaves it false.
        /// </summary>
        [DataMember(Name = "debt")]
        public bool Debt { get; set; }
        /// <summary>
        /// Pairs with the deposit section only, since deposit_unsubscribe has no flag of its own in
        /// this class.
        /// </summary>
        [DataMember(Name = "deposit")]
        public bool Deposit { get; set; }
        /// <summary>
        /// Pairs with the front_business section of the two models above.
        /// </summary>
        [DataMember(Name = "front_business")]
        public bool FrontBusiness { get; set; }
        /// <summary>
        /// Pairs with the member_recharge section key.
        /// </summary>
        [DataMember(Name = "member_recharge")]
        public bool MemberRecharge { get; set; }
        /// <summary>
        /// One flag sits against both nonoperating_income and nonoperating_expend; its key is their
        /// shared prefix rather than either section key, so a lookup by exact section key would not
        /// reach it.
        /// </summary>
        [DataMember(Name = "nonoperating")]
        public bool Nonoperating { get; set; }
        /// <summary>
        /// Pairs with the refund section, the last of the seven flagged parts.
        /// </summary>
        [DataMember(Name = "refund")]
        public bool Refund { get; set; }
    }

    #endregion
}
