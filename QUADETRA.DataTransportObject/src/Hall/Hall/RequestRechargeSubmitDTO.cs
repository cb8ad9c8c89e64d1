/*
 * Carries a plain recharge submission: the member card number, amount, pay type, custom id, device
 * id, source, platform and staff. As in RequestActivityRechargeDTO, each property names the same
 * key under both JsonProperty and SerializerJosn.
 */
using System.Linq;
using Newtonsoft.Json;

namespace LorveZo.DataTransportObject.Hall.Hall
{
    /// <summary>
    /// 展示大厅充值提交数据传输对象
    /// </summary>
    public class RequestRechargeSubmitDTO
    {
        /// <summary>
        /// 会员卡号
        /// </summary>
        [JsonProperty("member_id")]
        [SerializerJosn("member_id", true)]
        public string MemberId
        {
            get;
            set;
        }

        /// <summary>
        /// 充值金额
        /// </summary>
        [JsonProperty("value")]
        [SerializerJosn("value", true)]
        public string RechargeAmountValue
        {
            // RechargeAmountValue goes out under the key "value", not under its property name, so
            // anything reading the JSON must look for "value".
            get;
            set;
        }

        /// <summary>
        /// 支付类型
        /// </summary>
        [JsonProperty("pay_type")]
        [SerializerJosn("pay_type", true)]
        public string PayType
        {
            get;
            set;
        }

        /// <summary>
        /// Compared with RequestActivityRechargeDTO, this request has no activity, plan, order or
        /// version fields.
        /// </summary>
        [JsonProperty("custom_id")]
        [SerializerJosn("custom_id", true)]
        public string CustomId
        {
            get;
            set;
        }

        /// <summary>
        /// 设备号
        /// </summary>
        [JsonProperty("device_sid")]
        [SerializerJosn("device_sid", true)]
        public string DeviceSid
        {
            get;
            set;
        }

        /// <summary>
        /// 支付来源
        /// </summary>
        [JsonProperty("from")]
        [SerializerJosn("from", true)]
        public string From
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
            // PlatformId and StaffId are ints, so they hold 0 when never set.
            get;
            set;
        }

        /// <summary>
        /// 员工ID
        /// </summary>
        [JsonProperty("staff_id")]
        [SerializerJosn("staff_id", true)]
        public int StaffId
        {
            get;
            set;
        }
    }
}
