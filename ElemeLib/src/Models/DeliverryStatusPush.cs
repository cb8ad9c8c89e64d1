/*
 * Holds one delivery-status push as plain data. Each private field backs a public property, and a
 * JsonProperty attribute binds that property to its snake_case key when Newtonsoft.Json reads or
 * writes the payload. The class has no logic, so any check of codes, names or timestamps falls to
 * whoever handles the push.
 */
namespace ElemeLib.Models
{
    /// <summary>
    /// 配送状态推送
    /// </summary>
    public class DeliverryStatusPush
    {
        private int push_action;
        /// <summary>
        /// Push_action accepts any integer that arrives; the class does not check it against a list
        /// of push kinds.
        /// </summary>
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
        /// <summary>
        /// The order id is a 64-bit integer here, while NewOrdersPush carries order ids as strings,
        /// so code matching the two must convert one side.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("eleme_order_id")]
        public long Eleme_order_id
        {
            get { return eleme_order_id; }
            set { eleme_order_id = value; }
        }

        /// <summary>
        /// 配送状态主状态码 (具体参考[订单配送状态码对应章节])
        /// </summary>
        private int status_code;
        [Newtonsoft.Json.JsonProperty("status_code")]
        public int Status_code
        {
            get { return status_code; }
            set { status_code = value; }
        }

        /// <summary>
        /// 配送状态子状态码 (具体参考[订单配送状态码对应章节])
        /// </summary>
        private int sub_status_code;
        [Newtonsoft.Json.JsonProperty("sub_status_code")]
        public int Sub_status_code
        {
            get { return sub_status_code; }
            set { sub_status_code = value; }
        }

        /// <summary>
        /// 配送员姓名 配送状态是配送中时存在
        /// </summary>
        private string name;
        /// <summary>
        /// Name and Phone stay null whenever the payload omits them.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 配送员手机号 配送状态是配送中时存在
        /// </summary>
        private string phone;
        [Newtonsoft.Json.JsonProperty("phone")]
        public string Phone
        {
            get { return phone; }
            set { phone = value; }
        }

        /// <summary>
        /// 变更时间 UTC
        /// </summary>
        private string update_at;
        /// <summary>
        /// The change time stays a string and nothing here parses it, so a caller that needs a
        /// DateTime must parse it and treat it as UTC.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("update_at")]
        public string Update_at
        {
            get { return update_at; }
            set { update_at = value; }
        }
    }
}
