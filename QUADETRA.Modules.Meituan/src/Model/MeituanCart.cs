/*
 * JSON shape of one cart in an order, with its amount, name and food lines mapped through
 * JsonProperty names.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WpfClient.Modules.Meituan.Model
{
    public class MeituanCart
    {
        [JsonProperty("cartAmount")]
        public double CartAmount { get; set; }
        [JsonProperty("cartName")]
        public string CartName { get; set; }
        //餐品详情
        [JsonProperty("details")]
        public IList<MeituanCartFood> Details { get; set; }
    }
}
