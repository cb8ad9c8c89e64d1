/*
 * Carries one order-status-change push: the push action, the 64-bit order id, the new status code,
 * a free-form extra payload and the push's task id. Each is bound to its JSON key by JsonProperty.
 * The class stores values as received and does no checking.
 */
using ElemeLib.Models.Enums;

namespace ElemeLib.Models
{
    public class OrderStatusChangePush
    {
        /// <summary>
        /// 推送类型
        /// </summary>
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
        /// (新状态 
        ///订单新状态枚举(具体参考[订单状态码 对应章节])
        /// 以下类型的订单状态: 
        /// 11( STATUS_CANCELED),12(STATUS_TIMEOUT_CANCELED),15(STATUS_SYSTEM_AUTO_REFUND)
        /// 和 订单拒单, 不会回调给商户
        /// </summary>
        private int new_status;
        /// <summary>
        /// An int rather than the OrderStatuses type from the Enums namespace that
        /// OrderStatusResponse uses, so comparing the two needs a cast. Because some statuses are
        /// never pushed, a handler cannot rely on this push alone to see every transition.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("new_status")]
        public int New_status
        {
            get { return new_status; }
            set { new_status = value; }
        }

        /// <summary>
        /// 额外信息 参照 https://open-api-sandbox.shop.ele.me/home/document/document_doc#/push/order_status_push_extra
        /// </summary>
        private object extra;
        /// <summary>
        /// Typed as object, so for a JSON object Newtonsoft.Json yields a JObject whose shape
        /// depends on the status. Read it with JToken methods or re-deserialize it into a typed
        /// class.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("extra")]
        public object Extra
        {
            get { return extra; }
            set { extra = value; }
        }

        /// <summary>
        /// 推送任务ID
        /// </summary>
        private string task_id;
        /// <summary>
        /// The push's task id, kept as a string alongside the order data.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("task_id")]
        public string Task_id
        {
            get { return task_id; }
            set { task_id = value; }
        }
    }
}
