/*
 * Payload for renaming a category: oldCatName names the existing category, catName gives its new
 * name and sequence gives its sort position.
 */
namespace WpfClient.Modules.MeiDa.Models
{
    using Newtonsoft.Json;

    public class UpdateCategory
    {
        /// <summary>
        /// 旧类别名称
        /// </summary>
        [JsonProperty("oldCatName")]
        public string OldCatName { get; set; }

        /// <summary>
        /// 更改后的名称
        /// </summary>
        [JsonProperty("catName")]
        public string CatName { get; set; }

        /// <summary>
        /// Keeps 0 unless it is set; the uniqueness within a shop described below is not checked in
        /// this class.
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
