using System;
using Newtonsoft.Json;
using LorveZo.DataTransportObject;
namespace LorveZo.SqlServiceHelper.Model
{
    /// <summary>
    /// 会员支付消息
    /// </summary>
    public class MemberPayData
    {
        /// <summary>
        /// 消息
        /// </summary>
        [JsonProperty("msg")]
        public string Msg { get; set; }
        /// <summary>
        /// 正确码
        /// </summary>
        [JsonProperty("result")]
        public string Result { get; set; }
        /// <summary>
        /// 结果
        /// </summary>
        [JsonProperty("data")]
        public MemberPayResult Data { get; set; }

        /// <summary>
        /// 动作
        /// </summary>
        [JsonProperty("action")]
        public string Action { get; set; }
    }

    /// <summary>
    /// Payment result payload. Created and Modified are Int64, so time values arrive as integers
    /// rather than as formatted dates.
    /// </summary>
    public class MemberPayResult
    {
        /// <summary>
        /// 订单编号
        /// </summary>
        [JsonProperty("order_vcode")]
        public string OrderVcode { get; set; }

        /// <summary>
        /// 验证码
        /// </summary>
        [JsonProperty("vcode")]
        public string Vcode { get; set; }

        /// <summary>
        /// 员工编号
        /// </summary>
        [JsonProperty("staff_id")]
        public int StaffId { get; set; }

        /// <summary>
        /// 优惠码
        /// </summary>
        [JsonProperty("voucher_number")]
        public string VoucherNumber { get; set; }

        /// <summary>
        /// 会员编号
        /// </summary>
        [JsonProperty("member_id")]
        public int MemberId { get; set; }

        /// <summary>
        /// 账户余额
        /// </summary>
        [JsonProperty("amount")]
        public decimal Amount { get; set; }

        /// <summary>
        /// 积分
        /// </summary>
        [JsonProperty("point")]
        public int Point { get; set; }
        
        /// <summary>
        /// 是否支付成功状态
        /// </summary>
        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [JsonProperty("created")]
        public Int64 Created { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        [JsonProperty("modified")]
        public Int64 Modified { get; set; }

        /// <summary>
        /// 提示信息
        /// </summary>
        [JsonProperty("result_msg")]
        public string ResultMsg { get; set; }
    }
}
