/*
 * Data-contract record of a cashier hand-over summary, derived from PageCondDto. It holds decimal
 * totals grouped by prefix: front-business sales and discounts, member recharges, deposit refunds,
 * deposits, debt repayments, refunds, and non-operating income and expense. Each group is split by
 * payment method such as cash, bank, card, online or other. It also carries the cashier, device, a
 * DateTime window, a sync flag and a hand-over flag. All money members are decimal and default to
 * 0 when not sent.
 */
using System;
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class NewHandOverCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int ServerId { get; set; }

        [DataMember]
        public decimal AllBalance { get; set; }

        [DataMember]
        public decimal AllDownCash { get; set; }

        [DataMember]
        public decimal AllUpCash { get; set; }

        [DataMember]
        public decimal AllInvoice { get; set; }

        /// <summary>
        /// FontBusinessCheckedOrderSum is a count, hence int, while the members that follow it are
        /// decimal amounts.
        /// </summary>
        [DataMember]
        public int FontBusinessCheckedOrderSum { get; set; }

        [DataMember]
        public decimal FontBusinessTotalConsumption { get; set; }

        [DataMember]
        public decimal FontBusinessTotalRealprice { get; set; }

        [DataMember]
        public decimal FontBusinessDeposit { get; set; }

        [DataMember]
        public decimal FontBusinessTotalDebt { get; set; }

        [DataMember]
        public decimal FontBusinessTotalFree { get; set; }

        [DataMember]
        public decimal FontBusinessTotalDiscount { get; set; }

        [DataMember]
        public decimal FontBusinessWipeDiscount { get; set; }

        [DataMember]
        public decimal FontBusinessMemberDiscount { get; set; }

        [DataMember]
        public decimal FontBusinessPrivilegeDiscount { get; set; }

        [DataMember]
        public decimal FontBusinessActionDiscount { get; set; }

        [DataMember]
        public decimal FontBusinessTradeOff { get; set; }

        [DataMember]
        public decimal FontBusinessCash { get; set; }

        [DataMember]
        public decimal FontBusinessBank { get; set; }

        [DataMember]
        public decimal FontBusinessCard { get; set; }

        [DataMember]
        public decimal FontBusinessOnline { get; set; }

        /// <summary>
        /// The member-recharge group has Gift and RebatesGift beside the payment-method splits, and
        /// nothing in this class makes the splits add up to MemberRechargeTotal.
        /// </summary>
        [DataMember]
        public decimal MemberRechargeTotal { get; set; }

        [DataMember]
        public decimal MemberRechargeReal { get; set; }

        [DataMember]
        public decimal MemberRechargeCash { get; set; }

        [DataMember]
        public decimal MemberRechargeBank { get; set; }

        [DataMember]
        public decimal MemberRechargeOnline { get; set; }

        [DataMember]
        public decimal MemberRechargeGift { get; set; }

        [DataMember]
        public decimal MemberRechargeRebatesGift { get; set; }

        /// <summary>
        /// The deposit-refund and deposit groups each split by cash, bank, card and other, with a
        /// separate Total that this class does not compute.
        /// </summary>
        [DataMember]
        public decimal DepositUnsubscribeGoldTotal { get; set; }

        [DataMember]
        public decimal DepositUnsubscribeGoldCash { get; set; }

        [DataMember]
        public decimal DepositUnsubscribeGoldBank { get; set; }

        [DataMember]
        public decimal DepositUnsubscribeGoldCard { get; set; }

        [DataMember]
        public decimal DepositUnsubscribeGoldOther { get; set; }

        [DataMember]
        public decimal DepositTotal { get; set; }

        [DataMember]
        public decimal DepositCash { get; set; }

        [DataMember]
        public decimal DepositBank { get; set; }

        [DataMember]
        public decimal DepositCard { get; set; }

        [DataMember]
        public decimal DepositOther { get; set; }

        /// <summary>
        /// DebtRepaymentOrderSum is an int count, and the repayment amounts beside it have no Total
        /// member.
        /// </summary>
        [DataMember]
        public int DebtRepaymentOrderSum { get; set; }

        [DataMember]
        public decimal DebtRepaymentCash { get; set; }

        [DataMember]
        public decimal DebtRepaymentBank { get; set; }

        [DataMember]
        public decimal DebtRepaymentCard { get; set; }

        /// <summary>
        /// RefundTotal, RefundOrderTotal and RefundMemberCash are independent members, and no
        /// relation between them is computed here.
        /// </summary>
        [DataMember]
        public decimal RefundTotal { get; set; }

        [DataMember]
        public decimal RefundOrderTotal { get; set; }

        [DataMember]
        public decimal RefundOrderCash { get; set; }

        [DataMember]
        public decimal RefundOrderBank { get; set; }

        [DataMember]
        public decimal RefundOrderCard { get; set; }

        [DataMember]
        public decimal RefundOrderOther { get; set; }

        [DataMember]
        public decimal RefundMemberCash { get; set; }

        /// <summary>
        /// Non-operating income and expense each have a Total plus cash, bank and other splits,
        /// with no card split.
        /// </summary>
        [DataMember]
        public decimal NonoperatingIncomeTotal { get; set; }

        [DataMember]
        public decimal NonoperatingIncomeCash { get; set; }

        [DataMember]
        public decimal NonoperatingIncomeBank { get; set; }

        [DataMember]
        public decimal NonoperatingIncomeOther { get; set; }

        [DataMember]
        public decimal NonoperatingExpendTotal { get; set; }

        [DataMember]
        public decimal NonoperatingExpendCash { get; set; }

        [DataMember]
        public decimal NonoperatingExpendBank { get; set; }

        [DataMember]
        public decimal NonoperatingExpendOther { get; set; }

        /// <summary>
        /// IsSyn and IsHandOver are sbyte flags that are 0 when not sent.
        /// </summary>
        [DataMember]
        public sbyte IsSyn { get; set; }

        /// <summary>
        /// Vcode is a long, so it holds values beyond the int limit of 2,147,483,647.
        /// </summary>
        [DataMember]
        public long Vcode { get; set; }

        [DataMember]
        public string Cashier { get; set; }

        /// <summary>
        /// StartDateTime and EndDateTime are DateTime.MinValue when absent, because
        /// DataContractSerializer does not run constructors or initializers.
        /// </summary>
        [DataMember]
        public DateTime StartDateTime { get; set; }

        [DataMember]
        public DateTime EndDateTime { get; set; }

        /// <summary>
        /// CashierName is separate from Cashier, so both strings are sent and either may be null on
        /// its own.
        /// </summary>
        [DataMember]
        public string CashierName { get; set; }

        [DataMember]
        public string DeviceId { get; set; }

        [DataMember]
        public sbyte IsHandOver { get; set; }
    }
}
