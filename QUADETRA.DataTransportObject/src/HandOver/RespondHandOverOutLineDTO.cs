/*
 * Models the outline of one shift hand-over: the cashier name, start and end time and duration as
 * unparsed strings, plus a body that wraps a survey object. HandOverItemDTO is a flat set of
 * amounts, each a hand-over element under its own key. It combines per-channel figures (cash,
 * bank, card, online, wxpay, alipay, custom) with one total per section, such as front business
 * real price, member recharge real, deposit and refund. Keys missing from the payload leave their
 * properties null.
 */
namespace LorveZo.DataTransportObject.HandOver
{
    using System.Runtime.Serialization;

    [DataContract]
    public class RespondHandOverOutLineDTO
    {
        [DataMember(Name = "cashier_name")]
        public string CashierName { get; set; }

        [DataMember(Name = "start_time")]
        public string StartTime { get; set; }

        [DataMember(Name = "end_time")]
        public string EndTime { get; set; }

        /// <summary>
        /// Duration arrives as text next to the two times; it is not computed from them here, so
        /// the three values can disagree if the payload does.
        /// </summary>
        [DataMember(Name = "duration")]
        public string Duration { get; set; }

        [DataMember(Name = "body")]
        public HandOverBodyDTO Body { get; set; }
    }

    [DataContract]
    public class HandOverBodyDTO
    {
        [DataMember(Name = "survey")]
        public HandOverSurveyDTO Survey { get; set; }
    }

    [DataContract]
    public class HandOverItemDTO
    {
        [DataMember(Name = "balance")]
        public RespondHandOverElementDTO Balance { get; set; }

        [DataMember(Name = "total")]
        public RespondHandOverElementDTO Total { get; set; }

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

        [DataMember(Name = "wxpay")]
        public RespondHandOverElementDTO Wxpay { get; set; }

        [DataMember(Name = "alipay")]
        public RespondHandOverElementDTO Alipay { get; set; }

        [DataMember(Name = "custom")]
        public RespondCustomElementDTO Custom { get; set; }

        [DataMember(Name = "front_business_real_price")]
        public RespondHandOverElementDTO FrontBusinessRealPrice { get; set; }

        [DataMember(Name = "member_recharge_real")]
        public RespondHandOverElementDTO MemberRechargeReal { get; set; }

        [DataMember(Name = "deposit_total")]
        public RespondHandOverElementDTO DepositTotal { get; set; }

        [DataMember(Name = "deposit_unsubscribe_total")]
        public RespondHandOverElementDTO DepositUnsubscribeTotal { get; set; }

        [DataMember(Name = "debt_total")]
        public RespondHandOverElementDTO DebtTotal { get; set; }

        [DataMember(Name = "refund_total")]
        public RespondHandOverElementDTO RefundTotal { get; set; }

        [DataMember(Name = "nonoperating_income_total")]
        public RespondHandOverElementDTO NonoperatingIncomeTotal { get; set; }

        /// <summary>
        /// Unlike the neighbouring section totals, this key has no "_total" suffix, so the payload
        /// must send exactly "nonoperating_expend".
        /// </summary>
        [DataMember(Name = "nonoperating_expend")]
        public RespondHandOverElementDTO NonoperatingExpend { get; set; }

        /// <summary>
        /// NodonetotalPrice binds to the key "no_done_total_price". The key, not the property name,
        /// decides binding.
        /// </summary>
        [DataMember(Name = "no_done_total_price")]
        public RespondHandOverElementDTO NodonetotalPrice { get; set; }

        [DataMember(Name = "cash_coupon")]
        public RespondHandOverElementDTO CashCoupon { get; set; }
    }
}
