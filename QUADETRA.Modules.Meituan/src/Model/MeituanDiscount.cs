using System;
using Newtonsoft.Json;

namespace WpfClient.Modules.Meituan.Model
{
    public class MeituanDiscount
    {
        /// <summary>
        /// 优惠信息
        /// </summary>
        [JsonProperty("info")]
        public string Info { get; set; }
        /// <summary>
        /// 优惠类型标识
        /// </summary>
        [JsonProperty("category")]
        public int Category { get; set; }
        /// <summary>
        /// 隐藏标识符 0为不隐藏 1为隐藏 
        /// </summary>
        [JsonProperty("hiddenType")]
        public int HiddenType { get; set; }
        /// <summary>
        /// 优惠类型
        /// </summary>
        [JsonProperty("type")]
        public string Type { get; set; }
    }
}
