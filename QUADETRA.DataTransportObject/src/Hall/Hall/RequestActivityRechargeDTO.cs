/*
 * Carries the fields of an activity recharge request: the activity, plan, member, staff and
 * platform ids, an order id, a device id, a source, a pay type, an amount and a version. Each
 * property names the same snake_case key twice, once under Newtonsoft.Json's JsonProperty and once
 * under SerializerJosn. A rename must therefore change both attributes to keep them in step.
 */
using System;
using System.Linq;
using Newtonsoft.Json;

namespace LorveZo.DataTransportObject.Hall.Hall
{
    /// <summary>
    /// 活动充值
    /// </summary>
    public class RequestActivityRechargeDTO
    {
        /// <summary>
        /// 活动ID
        /// </summary>
        [JsonProperty("activity_id")]
        [SerializerJosn("activity_id", true)]
        public int ActivityId
        {
            // ActivityId, MemberId, PlanId, PlatformId and StaffId are ints. They hold 0 when
            // never set, which cannot be told apart from a real 0.
            get;
            set;
        }

        /// <summary>
        /// 代金ID
        /// </summary>
        [JsonProperty("custom_id")]
        [SerializerJosn("custom_id", true)]
        public string CustomId
        {
            get;
            set;
        }

        /// <summary>
        /// 设备唯一标分识符
        /// </summary>
        [JsonProperty("device_sid")]
        [SerializerJosn("device_sid", true)]
        public string DeviceSid
        {
            get;
            set;
        }

        /// <summary>
        /// 充值来源
        /// </summary>
        [JsonProperty("from")]
        [SerializerJosn("from", true)]
        public string From
        {
            get;
            set;
        }

        /// <summary>
        /// 会员卡号
        /// </summary>
        [JsonProperty("member_id")]
        [SerializerJosn("member_id", true)]
        public int MemberId
        {
            // MemberId is an int here but a string in RequestRechargeSubmitDTO, so one member
            // value cannot feed both requests without a conversion.
            get;
            set;
        }

        /// <summary>
        /// 订单id
        /// </summary>
        [JsonProperty("order_id")]
        [SerializerJosn("order_id", true)]
        public string OrderId
        {
            get;
            set;
        }

        /// <summary>
        /// 支付方式
        /// </summary>
        [JsonProperty("pay_type")]
        [SerializerJosn("pay_type", true)]
        public string PayType
        {
            get;
            set;
        }

        /// <summary>
        /// 方案ID
        /// </summary>
        [JsonProperty("plan_id")]
        [SerializerJosn("plan_id", true)]
        public int PlanId
        {
            get;
            set;
        }

        /// <summary>
        /// 发起的平台(如:1为final,2为tea,3为yinuo)
        /// </summary>
        [JsonProperty("platform_id")]
        [SerializerJosn("platform_id", true)]
        public int PlatformId
        {
            get;
            set;
        }

        /// <summary>
        /// 服务器员工Id
        /// </summary>
        [JsonProperty("staff_id")]
        [SerializerJosn("staff_id", true)]
        public int StaffId
        {
            get;
            set;
        }

        /// <summary>
        /// 充值金额
        /// </summary>
        [JsonProperty("value")]
        [SerializerJosn("value", true)]
        public string Value
        {
            // The amount is kept as a string and passed on as given; its format is not checked
            // here.
            get;
            set;
        }

        /// <summary>
        /// 充值版本号
        /// </summary>
        [JsonProperty("version")]
        [SerializerJosn("version", true)]
        public string Version
        {
            // Version is plain text under version, with no default.
            get;
            set;
        }
    }
}
