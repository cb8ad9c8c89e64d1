/*
 * Request bodies for a member payment and for a shorter member request, filled in by the caller
 * and serialized under snake_case keys. MemberPayModel gathers the token and device SID, the
 * payment and order vcodes, member and staff ids, a voucher number, points to use and points to
 * earn, discount amount, amount, real and final order prices, order type, a serial code, and debug
 * and skip-check flags. MemberAffairModel carries only the token, device SID, staff id and member
 * vcode. Each property pairs a SerializerJosn and a DataMember attribute naming the same key, with
 * true as the SerializerJosn second argument, so the two serializers agree on key names.
 */
using System.Runtime.Serialization;
using LorveZo.DataTransportObject;

namespace LorveZo.SqlServiceHelper.Model
{
    /// <summary>
    /// PaymentVcode goes out under the key vcode, not under its own name. Money fields are decimal,
    /// UsePoint is int and Point is decimal. Unset numeric fields stay 0 and are still written,
    /// because DataMember emits default values unless EmitDefaultValue is false. For example, a
    /// payment with no voucher sends voucher_number as 0 rather than leaving the key out.
    /// </summary>
    [DataContract]
    public class MemberPayModel
    {

        /// <summary>
        /// 令牌{需要加密}
        /// </summary>
        [SerializerJosn("token", true)]
        [DataMember(Name = "token")]
        public string Token { get; set; }
        /// <summary>
        /// 设备SID{需要加密}
        /// </summary>
        [SerializerJosn("device_sid", true)]
        [DataMember(Name = "device_sid")]
        public string DeviceSid { get; set; }

        /// <summary>
        /// 验证码{需要加密}
        /// </summary>
        [SerializerJosn("vcode", true)]
        [DataMember(Name = "vcode")]
        public string PaymentVcode { get; set; }

        /// <summary>
        /// 会员Id
        /// </summary>
        [SerializerJosn("member_id", true)]
        [DataMember(Name = "member_id")]
        public int MemberId { get; set; }

        /// <summary>
        /// 优惠码的优惠券{需要加密}
        /// </summary>
        [SerializerJosn("voucher_number", true)]
        [DataMember(Name = "voucher_number")]
        public int VoucherNumber { get; set; }

        /// <summary>
        /// 抵扣积分{需要加密}
        /// </summary>
        [SerializerJosn("use_point", true)]
        [DataMember(Name = "use_point")]
        public int UsePoint { get; set; }

        /// <summary>
        /// 优惠码优惠的金额{需要加密}
        /// </summary>
        [SerializerJosn("discount_amount", true)]
        [DataMember(Name = "discount_amount")]
        public decimal DiscountAmount { get; set; }

        /// <summary>
        /// 可得积分{需要加密}
        /// </summary>
        [SerializerJosn("point", true)]
        [DataMember(Name = "point")]
        public decimal Point { get; set; }

        /// <summary>
        /// 订单校验码{需要加密}
        /// </summary>
        [SerializerJosn("order_vcode", true)]
        [DataMember(Name = "order_vcode")]
        public string OrderVcode { get; set; }

        /// <summary>
        /// 金额{需要加密}
        /// </summary>
        [SerializerJosn("amount", true)]
        [DataMember(Name = "amount")]
        public decimal Amount { get; set; }

        /// <summary>
        /// 订单类型{需要加密}
        /// </summary>
        [SerializerJosn("order_type", true)]
        [DataMember(Name = "order_type")]
        public string OrderType { get; set; }

        /// <summary>
        /// 编码
        /// </summary>
        [SerializerJosn("sn", true)]
        [DataMember(Name = "sn")]
        public string Sn { get; set; }

        /// <summary>
        /// 订单实际价格{需要加密}
        /// </summary>
        [SerializerJosn("order_real_price", true)]
        [DataMember(Name = "order_real_price")]
        public decimal OrderRealPrice { get; set; }

        /// <summary>
        /// 订单结算价格{需要加密}
        /// </summary>
        [SerializerJosn("order_final_price", true)]
        [DataMember(Name = "order_final_price")]
        public decimal OrderFinalPrice { get; set; }

        /// <summary>
        /// 员工Id{需要加密}
        /// </summary>
        [SerializerJosn("staff_id", true)]
        [DataMember(Name = "staff_id")]
        public int StaffId { get; set; }

        /// <summary>
        /// 是否调试请求{需要加密}
        /// </summary>
        [SerializerJosn("debugtest", true)]
        [DataMember(Name = "debugtest")]
        public int DebugTest { get; set; }

        /// <summary>
        /// 跳过检测参数{需要加密}
        /// </summary>
        [SerializerJosn("skip_check", true)]
        [DataMember(Name = "skip_check")]
        public int SkipCheck { get; set; }
    }


    /// <summary>
    /// Uses the same token, device SID and staff id keys as MemberPayModel. The member vcode is
    /// exposed here as Vcode rather than PaymentVcode, but both serialize under the key vcode.
    /// </summary>
    [DataContract]
    public class MemberAffairModel
    {

        /// <summary>
        /// 令牌{需要加密}
        /// </summary>
        [SerializerJosn("token", true)]
        [DataMember(Name = "token")]
        public string Token { get; set; }
        /// <summary>
        /// 设备SID{需要加密}
        /// </summary>
        [SerializerJosn("device_sid", true)]
        [DataMember(Name = "device_sid")]
        public string DeviceSid { get; set; }

        /// <summary>
        /// 员工ID{需要加密}
        /// </summary>
        [SerializerJosn("staff_id", true)]
        [DataMember(Name = "staff_id")]
        public int StaffId { get; set; }

        /// <summary>
        /// 会员验证码{需要加密}
        /// </summary>
        [SerializerJosn("vcode", true)]
        [DataMember(Name = "vcode")]
        public string Vcode { get; set; }
    }
}
