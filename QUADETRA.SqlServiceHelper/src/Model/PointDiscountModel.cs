/*
 * Request body for applying points to an order. It carries the token and device SID, the payment
 * and order vcodes, member and staff ids, the points to use, the discount amount, a serial code,
 * and the debug and skip-check flags. It matches MemberPayModel without the voucher number,
 * earnable points, amount, order type and the two order price fields. Each property names the same
 * key in its SerializerJosn and DataMember attributes.
 */
using System.Runtime.Serialization;
using LorveZo.DataTransportObject;

namespace LorveZo.SqlServiceHelper.Model
{
    /// <summary>
    /// PaymentVcode is sent under the key vcode. Int flags such as DebugTest and SkipCheck default
    /// to 0 and are sent as 0 unless set.
    /// </summary>
    [DataContract]
    public class PointDiscountModel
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
        /// 订单校验码{需要加密}
        /// </summary>
        [SerializerJosn("order_vcode", true)]
        [DataMember(Name = "order_vcode")]
        public string OrderVcode { get; set; }

        /// <summary>
        /// 编码
        /// </summary>
        [SerializerJosn("sn", true)]
        [DataMember(Name = "sn")]
        public string Sn { get; set; }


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
}
