/*
 * Describes the detailed breakdown of one hand-over log, split into nine sections under snake_case
 * keys such as "front_business" and "nonoperating_expend". The top-level type holds one object per
 * section. Each Items type below lists the fields of one section: mostly amounts as hand-over
 * elements per payment channel, plus a "custom" element of its own type. Every property is a
 * reference type and none is marked required, so any key missing from the payload leaves its
 * property null; callers must check before reading.
 */
namespace LorveZo.DataTransportObject.HandOver
{
    using System.Runtime.Serialization;

    [DataContract]
    public class RespondHandOverLogsInformationDTO
    {
        [DataMember(Name = "confluence")]
        public RespondHandOverLogsInformationConfluenceDTO Confluence { get; set; }

        [DataMember(Name = "front_business")]
        public RespondHandOverLogsInformationFrontBusinessDTO FrontBusiness { get; set; }

        [DataMember(Name = "member_recharge")]
        public RespondHandOverLogsInformationMemberRechargeDTO MemberRecharge { get; set; }

        [DataMember(Name = "deposit")]
        public RespondHandOverLogsInformationDepositDTO Deposit { get; set; }

        [DataMember(Name = "deposit_unsubscribe")]
        public RespondHandOverLogsInformationDepositUnsubscribeDTO DepositUnsubscribe { get; set; }

        [DataMember(Name = "debt")]
        public RespondHandOverLogsInformationDebtDTO Debt { get; set; }

        [DataMember(Name = "refund")]
        public RespondHandOverLogsInformationRefundDTO Refund { get; set; }

        [DataMember(Name = "nonoperating_income")]
        public RespondHandOverLogsInformationNonoperatingIncomeDTO NonoperatingIncome { get; set; }

        [DataMember(Name = "nonoperating_expend")]
        public RespondHandOverLogsInformationNonoperatingExpendDTO NonoperatingExpend { get; set; }
    }

    /// <summary>
    /// Fields of the combined section: "total" and "total_cash", "balance" and "balance_cash",
    /// "down_cash" and "up_cash", "invoice", the cash, bank, card and online channels, and the
    /// custom element.
    /// </summary>
    [DataContract]
    public class RespondHandOverLogsInformationConfluenceItemsDTO
    {
        [DataMember(Name = "total")]
        public RespondHandOverElementDTO Total { get; set; }

        [DataMember(Name = "total_cash")]
        public RespondHandOverElementDTO TotalCash { get; set; }

        [DataMember(Name = "balance_cash")]
        public RespondHandOverElementDTO BalanceCash { get; set; }

        [DataMember(Name = "balance")]
        public RespondHandOverElementDTO Balance { get; set; }

        [DataMember(Name = "down_cash")]
        public RespondHandOverElementDTO DownCash { get; set; }

        [DataMember(Name = "up_cash")]
        public RespondHandOverElementDTO UpCash { get; set; }

        [DataMember(Name = "invoice")]
        public RespondHandOverElementDTO Invoice { get; set; }

        [DataMember(Name = "cash")]
        public RespondHandOverElementDTO Cash { get; set; }

        [DataMember(Name = "bank")]
        public RespondHandOverElementDTO Bank { get; set; }

        [DataMember(Name = "card")]
        public RespondHandOverElementDTO Card { get; set; }

        [DataMember(Name = "online")]
        public RespondHandOverElementDTO Online { get; set; }

        [DataMember(Name = "custom")]
        public RespondCustomElementDTO Custom { get; set; }
    }

    /// <summary>
    /// Fields of the front business section. It has "checked_order_sum", "total_consumption",
    /// "total_realprice", "deposit", "total_debt", "total_free" and "total_discount". It also has
    /// six more discount or adjustment figures (wipe, member, privilege, voucher, action,
    /// "trade_off"), then the four channels and custom.
    /// </summary>
    [DataContract]
    public class RespondHandOverLogsInformationFrontBusinessItemsDTO
    {
        [DataMember(Name = "checked_order_sum")]
        public RespondHandOverElementDTO CheckedOrderSum { get; set; }

        [DataMember(Name = "total_consumption")]
        public RespondHandOverElementDTO TotalConsumption { get; set; }

        /// <summary>
        /// The Name argument decides which payload key binds, not the property name. Renaming
        /// TotalRealprice leaves binding unchanged, but changing "total_realprice" stops this field
        /// from being filled.
        /// </summary>
        [DataMember(Name = "total_realprice")]
        public RespondHandOverElementDTO TotalRealprice { get; set; }

        [DataMember(Name = "deposit")]
        public RespondHandOverElementDTO Deposit { get; set; }

        [DataMember(Name = "total_debt")]
        public RespondHandOverElementDTO TotalDebt { get; set; }

        [DataMember(Name = "total_free")]
        public RespondHandOverElementDTO TotalFree { get; set; }

        [DataMember(Name = "total_discount")]
        public RespondHandOverElementDTO TotalDiscount { get; set; }

        [DataMember(Name = "wipe_discount")]
        public RespondHandOverElementDTO WipeDiscount { get; set; }

        [DataMember(Name = "member_discount")]
        public RespondHandOverElementDTO MemberDiscount { get; set; }

        [DataMember(Name = "privilege_discount")]
        public RespondHandOverElementDTO PrivilegeDiscount { get; set; }

        [DataMember(Name = "voucher_discount")]
        public RespondHandOverElementDTO VoucherDiscount { get; set; }

        [DataMember(Name = "action_discount")]
        public RespondHandOverElementDTO ActionDiscount { get; set; }

        [DataMember(Name = "trade_off")]
        public RespondHandOverElementDTO TradeOff { get; set; }

        [DataMember(Name = "cash")]
        public RespondHandOverElementDTO Cash { get; set; }

        [DataMember(Name = "bank")]
        public RespondHandOverElementDTO Bank { get; set; }

        [DataMember(Name = "card")]
        public RespondHandOverElementDTO Card { get; set; }

        [DataMember(Name = "online")]
        public RespondHandOverElementDTO Online { get; set; }

        [DataMember(Name = "custom")]
        public RespondCustomElementDTO Custom { get; set; }
    }

    /// <summary>
    /// Fields of the member recharge section: "total", "real", "gift" and "rebates_gift", then the
    /// cash, bank and online channels and custom. This section has no "card" key, so a card figure
    /// in the payload is not read.
    /// </summary>
    [DataContract]
    public class RespondHandOverLogsInformationMemberRechargeItemsDTO
    {
        [DataMember(Name = "total")]
        public RespondHandOverElementDTO Total { get; set; }

        [DataMember(Name = "real")]
        public RespondHandOverElementDTO Real { get; set; }

        [DataMember(Name = "gift")]
        public RespondHandOverElementDTO Gift { get; set; }

        [DataMember(Name = "rebates_gift")]
        public RespondHandOverElementDTO RebatesGift { get; set; }

        [DataMember(Name = "cash")]
        public RespondHandOverElementDTO Cash { get; set; }

        [DataMember(Name = "bank")]
        public RespondHandOverElementDTO Bank { get; set; }

        [DataMember(Name = "online")]
        public RespondHandOverElementDTO Online { get; set; }

        [DataMember(Name = "custom")]
        public RespondCustomElementDTO Custom { get; set; }
    }

    /// <summary>
    /// Fields of the deposit section: "total", the cash, bank, card and online channels, and the
    /// custom element.
    /// </summary>
    [DataContract]
    public class RespondHandOverLogsInformationDepositItemsDTO
    {
        [DataMember(Name = "total")]
        public RespondHandOverElementDTO Total { get; set; }

        [DataMember(Name = "cash")]
        public RespondHandOverElementDTO Cash { get; set; }

        [DataMember(Name = "bank")]
        public RespondHandOverElementDTO Bank { get; set; }

        [DataMember(Name = "card")]
        public RespondHandOverElementDTO Card { get; set; }

        [DataMember(Name = "online")]
        public RespondCustomElementDTO Online { get; set; }

        [DataMember(Name = "custom")]
        public RespondCustomElementDTO Custom { get; set; }
    }

    /// <summary>
    /// Fields of the deposit unsubscribe section: "total", the cash, bank and card channels, and
    /// custom. There is no "online" key here, and the serializer ignores payload keys that match no
    /// member.
    /// </summary>
    [DataContract]
    public class RespondHandOverLogsInformationDepositUnsubscribeItemsDTO
    {
        [DataMember(Name = "total")]
        public RespondHandOverElementDTO Total { get; set; }

        [DataMember(Name = "cash")]
        public RespondHandOverElementDTO Cash { get; set; }

        [DataMember(Name = "bank")]
        public RespondHandOverElementDTO Bank { get; set; }

        [DataMember(Name = "card")]
        public RespondHandOverElementDTO Card { get; set; }

        [DataMember(Name = "custom")]
        public RespondCustomElementDTO Custom { get; set; }
    }

    /// <summary>
    /// Fields of the debt section. It carries both "sum" and "total", then the cash, bank and card
    /// channels. It has no "custom" key, so custom-channel debt amounts in the payload are dropped
    /// on deserialization.
    /// </summary>
    [DataContract]
    public class RespondHandOverLogsInformationDebtItemsDTO
    {
        [DataMember(Name = "sum")]
        public RespondHandOverElementDTO Sum { get; set; }

        [DataMember(Name = "total")]
        public RespondHandOverElementDTO Total { get; set; }

        [DataMember(Name = "cash")]
        public RespondHandOverElementDTO Cash { get; set; }

        [DataMember(Name = "bank")]
        public RespondHandOverElementDTO Bank { get; set; }

        [DataMember(Name = "card")]
        public RespondHandOverElementDTO Card { get; set; }
    }

    /// <summary>
    /// Fields of the refund section: "total", the cash, bank and card channels, "member_cash", and
    /// custom.
    /// </summary>
    [DataContract]
    public class RespondHandOverLogsInformationRefundItemsDTO
    {
        [DataMember(Name = "total")]
        public RespondHandOverElementDTO Total { get; set; }

        [DataMember(Name = "cash")]
        public RespondHandOverElementDTO Cash { get; set; }

        [DataMember(Name = "bank")]
        public RespondHandOverElementDTO Bank { get; set; }

        [DataMember(Name = "card")]
        public RespondHandOverElementDTO Card { get; set; }

        [DataMember(Name = "member_cash")]
        public RespondHandOverElementDTO MemberCash { get; set; }

        [DataMember(Name = "custom")]
        public RespondCustomElementDTO Custom { get; set; }
    }

    /// <summary>
    /// Fields of the non-operating income section: "total", cash, bank and custom. This is the same
    /// four-key shape as the expenditure types.
    /// </summary>
    [DataContract]
    public class RespondHandOverLogsInformationNonoperatingIncomeItemsDTO
    {
        [DataMember(Name = "total")]
        public RespondHandOverElementDTO Total { get; set; }

        [DataMember(Name = "cash")]
        public RespondHandOverElementDTO Cash { get; set; }

        [DataMember(Name = "bank")]
        public RespondHandOverElementDTO Bank { get; set; }

        [DataMember(Name = "custom")]
        public RespondCustomElementDTO Custom { get; set; }
    }

    /// <summary>
    /// Fields of the non-operating expenditure section. It uses the same four keys as
    /// RespondHandOverInfoNonoperatingExpendItemDTO, so one payload shape fills either type.
    /// </summary>
    [DataContract]
    public class RespondHandOverLogsInformationNonoperatingExpendItemsDTO
    {
        [DataMember(Name = "total")]
        public RespondHandOverElementDTO Total { get; set; }

        [DataMember(Name = "cash")]
        public RespondHandOverElementDTO Cash { get; set; }

        [DataMember(Name = "bank")]
        public RespondHandOverElementDTO Bank { get; set; }

        [DataMember(Name = "custom")]
        public RespondCustomElementDTO Custom { get; set; }
    }
}
