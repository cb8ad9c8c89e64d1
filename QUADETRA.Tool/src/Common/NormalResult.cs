using Newtonsoft.Json;

namespace LorveZo.Tool.Common
{
    public class NormalResult
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("msg")]
        public string Msg { get; set; }
    }
}
