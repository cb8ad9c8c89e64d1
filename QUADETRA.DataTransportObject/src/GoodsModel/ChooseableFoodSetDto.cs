using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.GoodsModel
{
    /// <summary>
    /// 可选套餐传输对象
    /// </summary>
    [DataContract]
    public class ChooseableFoodSetDto
    {
        /// <summary>
        /// 套餐编号
        /// </summary>
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// 套餐名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 套餐价格
        /// </summary>
        [DataMember(Name = "price")]
        public double Price { get; set; }

        /// <summary>
        /// 套餐的可选择部分
        /// </summary>
        [DataMember(Name = "children")]
        public ObservableCollection<FoodSetPartDto> Children { get; set; }
    }
}
