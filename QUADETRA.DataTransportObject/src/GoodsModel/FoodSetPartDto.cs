/*
 * Describes one selectable part of a set meal as read from JSON. It holds the dishes offered under
 * "ids", a kinds count, a total count, a name, a type code and a choose_id value.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using LorveZo.DataTransportObject.Hall;

namespace LorveZo.DataTransportObject.GoodsModel
{
    /// <summary>
    /// 半自选套餐可选择部分传输对象
    /// </summary>
    [DataContract]
    public class FoodSetPartDto
    {
        /// <summary>
        /// 此半自选套餐选择的菜品
        /// </summary>
        [DataMember(Name = "ids")]
        public ObservableCollection<FoodBriefInfoDto> Children
        {
            get;
            set;
        }

        /// <summary>
        /// 种类总量
        /// </summary>
        [DataMember(Name = "kinds")]
        public int KindCount
        {
            // KindCount and AvaliableCount are plain ints, and nothing here checks them against
            // the number of items in Children.
            get;
            set;
        }

        /// <summary>
        /// 可选总量
        /// </summary>
        [DataMember(Name = "total")]
        public int AvaliableCount
        {
            get;
            set;
        }

        /// <summary>
        /// 分类名字
        /// </summary>
        [DataMember(Name = "name")]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 分类类型
        /// </summary>
        [DataMember(Name = "type")] //type=1：可选套餐；2：半自选套餐
        public string Type
        {
            // Type is a string, so the codes listed beside it must be compared as the text "1" or
            // "2", not as numbers.
            get;
            set;
        }

        /// <summary>
        /// ChooseID is kept as text under choose_id, like Type.
        /// </summary>
        [DataMember(Name = "choose_id")]
        public string ChooseID//choose_id限制物理编号
        {
            get;
            set;
        }
    }
}
