using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.GoodsModel
{
    /// <summary>
    /// 半自选套餐可选菜品传输对象
    /// </summary>
    [DataContract]
    public class FoodBriefInfoDto
    {
        /// <summary>
        /// 菜品编号
        /// </summary>
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// 菜品名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        [DataMember(Name = "num")]
        public int Count { get; set; }

        /// <summary>
        /// 明细编号
        /// </summary>
        [DataMember(Name = "detail_id")]
        public string DetailID { get; set; }
    }
}
