/*
 * Models for reading dish categories: FoodCategorys maps a response whose "data" array holds
 * FoodCategory entries, each giving the shop id, the category name and its sort sequence.
 */
using System.Collections.Generic;

namespace WpfClient.Modules.MeiDa.Models
{
    using Newtonsoft.Json;

    /// <summary>
    /// 获取分类
    /// </summary>
    public class FoodCategorys
    {
        /// <summary>
        /// Null when the response has no "data" key; an empty array gives an empty list.
        /// </summary>
        private IList<FoodCategory> _data;

        [JsonProperty("data")]
        public IList<FoodCategory> Data
        {
            get { return _data; }
            set { _data = value; }
        }
    }

    public class FoodCategory
    {
        private string _ePoiId;
        /// <summary>
        /// 门店ID
        /// </summary>
        [JsonProperty("ePoiId")]
        public string EPoiId
        {
            get { return _ePoiId; }
            set { _ePoiId = value; }
        }

        private string _name;
        /// <summary>
        /// 分类名
        /// </summary>
        [JsonProperty("name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// The uniqueness within a shop described below is not checked here; a missing "sequence"
        /// deserializes as 0.
        /// </summary>
        private int _sequence;
        /// <summary>
        /// 分类排序，门店内唯一
        /// </summary>
        [JsonProperty("sequence")]
        public int Sequence
        {
            get { return _sequence; }
            set { _sequence = value; }
        }
    }
}
