/*
 * Four small JSON shapes used for push messages and replies. Each pairs a "type" key with one
 * payload field, or wraps a single untyped data value, and relies on Newtonsoft.Json binding
 * through the JsonProperty keys.
 */
using Newtonsoft.Json;

namespace WpfClient.Modules.MeiDa.Models
{
    public class PushBusiness
    {
        private string _type;
        [JsonProperty("type")]
        public string Type
        {
            get => _type;
            set => _type = value;
        }

        /// <summary>
        /// Kept as a raw string; any structure inside it has to be parsed separately by whatever
        /// reads Type.
        /// </summary>
        private string _content;
        [JsonProperty("content")]
        public string Content
        {
            get => _content;
            set => _content = value;
        }
    }
    public class MeituanPushData
    {
        private string _type;
        [JsonProperty("type")]
        public string Type
        {
            get => _type;
            set => _type = value;
        }

        /// <summary>
        /// Uses the snake_case key "order_id" and holds text, so it needs a conversion before it
        /// can be compared with the long OrderId of MeidaOrder.
        /// </summary>
        private string _orderId;
        [JsonProperty("order_id")]
        public string OrderId
        {
            get => _orderId;
            set => _orderId = value;
        }
    }

    public class PushToken
    {
        private string _type;
        [JsonProperty("type")]
        public string Type
        {
            get => _type;
            set => _type = value;
        }

        private string _token;
        [JsonProperty("token")]
        public string Token
        {
            get => _token;
            set => _token = value;
        }
    }

    public class NormalResult
    {
        /// <summary>
        /// Declared as object, so Json.NET fills it with a JObject, a JArray or a primitive value
        /// depending on the JSON, and callers must cast or convert it themselves.
        /// </summary>
        private object _data;
        [JsonProperty("data")]
        public object Data
        {
            get => _data;
            set => _data = value;
        }

    }
}
