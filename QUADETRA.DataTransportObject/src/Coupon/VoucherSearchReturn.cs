/*
 * Reads one voucher search result, made up of the voucher order, the voucher and a "rule" object.
 * The rule arrives untyped in RuleObj. Rule carries no DataMember, so serialization leaves it
 * alone and it holds only an EVoucherRule that code assigns. EVoucherRule maps the rule's ids,
 * discount and cash values, minimum-spend settings, time limit and type strings.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;
namespace LorveZo.DataTransportObject.Coupon
{
    [DataContract]
    public class VoucherSearchReturn
    {
        [DataMember(Name = "CVoucherOrder")]
        public VoucherOrdersDto CVoucherOrder { get; set; }
        [DataMember(Name = "CVoucher")]
        public VouchersDto CVoucher { get; set; }
        /// <summary>
        /// Declared as object, so this class fixes no shape for the "rule" value.
        /// </summary>
        [DataMember(Name = "rule")]
        public object RuleObj { get; set; }

        public EVoucherRule Rule { get; set; }

    }
    [DataContract]
    public class EVoucherRule
    {
        [DataMember(Name = "id")]
        public int Id { get; set; }
        [DataMember(Name = "c_voucher_order_id")]
        public int CVoucherOrderId { get; set; }
        [DataMember(Name = "c_voucher_id")]
        public int CVoucherId { get; set; }
        [DataMember(Name = "coupon_discount_value")]
        public decimal CouponDiscountVallue { get; set; }
        [DataMember(Name = "coupon_cash_value")]
        public decimal coupon_cash_value { get; set; }
        [DataMember(Name = "least_cost_check")]
        public byte least_cost_check { get; set; }
        [DataMember(Name = "least_cost")]
        public decimal least_cost { get; set; }
        /// <summary>
        /// This field, allow_day and the two js_hour fields are typed object, so their JSON form is
        /// left open to whoever reads them.
        /// </summary>
        [DataMember(Name = "allow_cate")]
        public object allow_cate { get; set; }
        [DataMember(Name = "time_limit_type")]
        public int TimeLimitType { get; set; }
        [DataMember(Name = "allow_day")]
        public object allow_day { get; set; }
        [DataMember(Name = "js_hour_start")]
        public object js_hour_start { get; set; }
        [DataMember(Name = "js_hour_end")]
        public object js_hour_end { get; set; }
        [DataMember(Name = "voucher_type")]
        public string voucher_type { get; set; }

        [DataMember(Name = "coupon_rule_type")]
        public string coupon_rule_type { get; set; }

    }

}
