/*
 * Three string lists that Json.NET fills from the "part1", "part2" and "part3" keys. A key absent
 * from the JSON leaves its list null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LorveZo.SqlServiceHelper.Model
{
    /// <summary>
    /// 广告图的数据模型
    /// </summary>
    public class ImagesModel
    {
        [JsonProperty(PropertyName = "part1")]
        public IList<string> Part1 { get; set; }

        [JsonProperty(PropertyName = "part2")]
        public IList<string> Part2 { get; set; }

        [JsonProperty(PropertyName = "part3")]
        public IList<string> Part3 { get; set; }
    }
}
