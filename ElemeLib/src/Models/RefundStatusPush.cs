/*
 * Models the refund-status push: a push action, a 64-bit order id and a refund status code, each
 * bound to its JSON key by JsonProperty. The class has no logic and does not check any code.
 */
namespace ElemeLib.Models
{
    /// <summary>
    /// 退单状态推送 [失败重试策略]
    /// </summary>
    public class RefundStatusPush
    {
        private int push_action;
        [Newtonsoft.Json.JsonProperty("push_action")]
        public int Push_action
        {
            get { return push_action; }
            set { push_action = value; }
        }

        /// <summary>
        /// 订单号
        /// </summary>
        private long eleme_order_id;
        [Newtonsoft.Json.JsonProperty("eleme_order_id")]
        public long Eleme_order_id
        {
            get { return eleme_order_id; }
            set { eleme_order_id = value; }
        }

        /// <summary>
        /// 退单状态
        /// </summary>
        private int refund_status;
        /// <summary>
        /// The refund status is kept as a raw int; the values are not defined here, and the setter
        /// accepts any integer.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("refund_status")]
        public int Refund_status
        {
            get { return refund_status; }
            set { refund_status = value; }
        }
    }
}
