/*
 * Models the push that announces new orders: a push action, a batch of order ids and the push's
 * task id, each bound to its JSON key by a JsonProperty attribute.
 */
namespace ElemeLib.Models
{
    /// <summary>
    /// 商户接单推送
    /// </summary>
    public class NewOrdersPush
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
        /// 订单列表
        /// </summary>
        private string[] eleme_order_ids;
        /// <summary>
        /// The ids arrive as strings and the array stays null when the key is absent, so check it
        /// before looping.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("eleme_order_ids")]
        public string[] Eleme_order_ids
        {
            get { return eleme_order_ids; }
            set { eleme_order_ids = value; }
        }

        /// <summary>
        /// 推送任务ID
        /// </summary>
        private string task_id;
        [Newtonsoft.Json.JsonProperty("task_id")]
        public string Task_id
        {
            get { return task_id; }
            set { task_id = value; }
        }
    }
}
