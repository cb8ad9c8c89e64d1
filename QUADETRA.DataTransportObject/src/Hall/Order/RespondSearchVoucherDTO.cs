/*
 * Reply to a voucher search. It holds the voucher's name, rule, start and end times, and a
 * VoucherDiscountDTO that breaks down how the order price changes. All amounts and times are
 * strings, so any arithmetic needs parsing first. The discount keys are camelCase, unlike the
 * snake_case keys of the outer object, and each DataMember name must match the reply exactly.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// This is the price breakdown. Its fields are read as given, and nothing here checks how they
    /// relate, for example whether the total minus the discounts equals the final price.
    /// </summary>
    [DataContract]
    public class VoucherDiscountDTO
    {
        /// <summary>
        /// 最终价格
        /// </summary>
        [DataMember(Name = "finalPrice")]
        public string FinalPrice { get; set; }

        /// <summary>
        /// 结账抹零
        /// </summary>
        [DataMember(Name = "changePrice")]
        public string ChangePrice { get; set; }

        /// <summary>
        /// 抹零
        /// </summary>
        [DataMember(Name = "roundPrice")]
        public string RoundPrice { get; set; }

        /// <summary>
        /// 会员折扣
        /// </summary>
        [DataMember(Name = "memberDiscount")]
        public string MemberDiscount { get; set; }

        /// <summary>
        /// 代金券支付
        /// </summary>
        [DataMember(Name = "voucherDiscount")]
        public string VoucherDiscount { get; set; }

        /// <summary>
        /// 优惠价格
        /// </summary>
        [DataMember(Name = "privilegePrice")]
        public string PrivilegePrice { get; set; }

        /// <summary>
        /// 总价
        /// </summary>
        [DataMember(Name = "totalPrice")]
        public string TotalPrice { get; set; }

        /// <summary>
        /// 实收价格
        /// </summary>
        [DataMember(Name = "realPrice")]
        public string RealPrice { get; set; }

        /// <summary>
        /// VoucherText is read as plain text from voucherText.
        /// </summary>
        [DataMember(Name = "voucherText")]
        public string VoucherText { get; set; }
    }

    /// <summary>
    /// 代金券详细信息接受数据传输对象
    /// </summary>
    [DataContract]
    public class RespondSearchVoucherDTO
    {
        /// <summary>
        /// 代金券名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 规则
        /// </summary>
        [DataMember(Name = "rule")]
        public string Rule
        {
            get;
            set;
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        [DataMember(Name = "start_time")]
        public string StartTime
        {
            get;
            set;
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        [DataMember(Name = "end_time")]
        public string EndTime
        {
            get;
            set;
        }

        /// <summary>
        /// 代金券折扣金额
        /// </summary>
        [DataMember(Name = "discount")]
        public VoucherDiscountDTO Discount
        {
            // Discount stays null if the reply omits the discount object, since nothing here
            // creates one.
            get;
            set;
        }
    }
}
