/*
 * Models the reply to a checkout submission. RespondCheckOutSubmitDTO carries the order id, serial
 * number, payment type and packing-fee note, and nests a PreviewDataDTO with the settled amounts
 * and a Refund block. It also flags an anti-checkout and carries that checkout's verification
 * code. Each member is bound to its wire key by its DataMember name, so a C# property can be
 * renamed without changing the payload, but the key string itself must match what the service
 * sends.
 */
using System.Runtime.Serialization;








namespace LorveZo.DataTransportObject.Hall
{
    /// <summary>
    /// 预结算数据
    /// </summary>
    [DataContract]
    public class PreviewDataDTO
    {
        /// <summary>
        /// The property names and wire keys are crossed between these two members: FinalPrice
        /// receives the value sent under fuckPrice, and FuckPrice receives the value sent under
        /// finalPrice.
        /// </summary>
        [DataMember(Name = "fuckPrice")]
        public string FinalPrice { get; set; }

        [DataMember(Name = "finalPrice")]
        public string FuckPrice { get; set; }

        [DataMember(Name = "changePrice")]
        public string ChangePrice { get; set; }

        [DataMember(Name = "discountTotal")]
        public string DiscountTotal { get; set; }

        [DataMember(Name = "roundPrice")]
        public string RoundPrice { get; set; }

        [DataMember(Name = "memberDiscount")]
        public string MemberDiscount { get; set; }

        [DataMember(Name = "voucherDiscount")]
        public string VoucherDiscount { get; set; }

        [DataMember(Name = "privilegePrice")]
        public string PrivilegePrice { get; set; }

        [DataMember(Name = "totalPrice")]
        public string TotalPrice { get; set; }

        [DataMember(Name = "realPrice")]
        public string RealPrice { get; set; }

        [DataMember(Name = "earnest")]
        public string Earnest { get; set; }

        [DataMember(Name = "takeawayPrice")]
        public string TakeawayPrice { get; set; }

        [DataMember(Name = "deliverPrice")]
        public string DeliverPrice { get; set; }

        /// <summary>
        /// From here on the amounts are typed decimal rather than string, so they arrive as
        /// numbers, while the string amounts above still need parsing before any arithmetic.
        /// </summary>
        [DataMember(Name = "giveDiscount")]
        public decimal GiveDiscount { get; set; }

        [DataMember(Name = "wipePrice")]
        public decimal WipePrice { get; set; }

        [DataMember(Name = "cashCouponDiscount")]
        public decimal CashCouponDiscount { get; set; }

        [DataMember(Name = "cashCoupon")]
        public decimal CashCoupon { get; set; }

        [DataMember(Name = "refundEarnest")]
        public decimal RefundEarnest { get; set; }

        [DataMember(Name = "rechargeDiscount")]
        public decimal RechargeDiscount { get; set; }

        /// <summary>
        /// These members keep lower-case property names; the wire key still comes only from the
        /// DataMember name, not from the property.
        /// </summary>
        [DataMember(Name = "pointDiscount")]
        public decimal pointDiscount { get; set; }

        [DataMember(Name = "usePointNum")]
        public int usePointNum { get; set; }

        [DataMember(Name = "miniPrice")]
        public decimal miniPrice { get; set; }

        [DataMember(Name = "invoicePrice")]
        public decimal invoicePrice { get; set; }

        /// <summary>
        /// cardNo is an int, so only a whole card number within int range can be held here.
        /// </summary>
        [DataMember(Name = "cardNo")]
        public int cardNo { get; set; }

        [DataMember(Name = "CashCouponPrice")]
        public decimal CashCouponPrice { get; set; }

        [DataMember(Name = "CashCouponSellPrice")]
        public decimal CashCouponSellPrice { get; set; }

        [DataMember(Name = "ActionDiscount")]
        public decimal ActionDiscount { get; set; }

        [DataMember(Name = "servicePrice")]
        public decimal servicePrice { get; set; }

        [DataMember(Name = "ActivityRechargePrice")]
        public decimal ActivityRechargePrice { get; set; }

        /// <summary>
        /// voucherText is the one text member among the trailing decimal amounts and carries a
        /// description rather than a value.
        /// </summary>
        [DataMember(Name = "voucherText")]
        public string voucherText { get; set; }
    }

    /// <summary>
    /// 退款信息
    /// </summary>
    [DataContract]
    public class Refund
    {
        [DataMember(Name = "is_refund")]
        public bool IsRefund { get; set; }

        [DataMember(Name = "refund_type")]
        public string RefundType { get; set; }

        /// <summary>
        /// The refund amount is kept as text, unlike the decimal RefundEarnest in the preview
        /// block.
        /// </summary>
        [DataMember(Name = "money")]
        public string Money { get; set; }

        [DataMember(Name = "msg")]
        public string Msg { get; set; }
    }

    /// <summary>
    /// 结账支付返回
    /// </summary>
    [DataContract]
    public class RespondCheckOutSubmitDTO
    {
        /// <summary>
        /// 订单id
        /// </summary>
        [DataMember(Name = "order_id")]
        public string OrderId { get; set; }

        /// <summary>
        /// 流水号
        /// </summary>
        [DataMember(Name = "sn")]
        public string Sn { get; set; }

        /// <summary>
        /// 支付方式
        /// </summary>
        [DataMember(Name = "payment_pay")]
        public string PaymentType { get; set; }

        /// <summary>
        /// 打包费备注说明
        /// </summary>
        [DataMember(Name = "bag_txt")]
        public string BagTxt { get; set; }

        /// <summary>
        /// 预结算数据
        /// </summary>
        [DataMember(Name = "preview_data")]
        public PreviewDataDTO PreviewData { get; set; }

        /// <summary>
        /// 退款信息
        /// </summary>
        [DataMember(Name = "refund")]
        public Refund Refund { get; set; }

        /// <summary>
        /// 是否反结账，1=>反结账，0=>正常结账
        /// </summary>
        [DataMember(Name = "is_anti")]
        public bool IsAnti { get; set; }

        /// <summary>
        /// 反结账验证码
        /// </summary>
        [DataMember(Name = "pay_vcode")]
        public string PayVcode { get; set; }
    }
}
