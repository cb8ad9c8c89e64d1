/*
 * Describes one dish read from a data-contract payload. Each DataMember property maps to the
 * snake_case key in its attribute. The four IgnoreDataMember integers (icon height, width, font
 * size and GoodsNum) start at 0, are never filled from the payload and are set only by the client.
 * Quantities and prices such as Total, Cost, SellPrice and the retail fields stay as strings, so
 * any arithmetic on them needs parsing by the caller. FoodDTO pairs one of these with its list of
 * FoodCGoodsKindDTO entries.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall
{
    [DataContract]
    public class FoodCGoodDTO
    {
        /// <summary>
        /// 菜品ID
        /// </summary>
        [DataMember(Name="id")]
        public string Id { get; set; }
        /// <summary>
        /// 菜品名称
        /// </summary>
        [DataMember(Name="name")]
        public string Name { get; set; }

        /// <summary>
        /// 菜品总数
        /// </summary>
        [DataMember(Name = "total")]
        public string Total { get; set; }

        /// <summary>
        /// 进价
        /// </summary>
        [DataMember(Name="cost")]
        public string Cost { get; set; }

        /// <summary>
        /// 售价
        /// </summary>
        [DataMember(Name = "sell_price")]
        public string SellPrice { get; set; }


        /// <summary>
        /// 单位
        /// </summary>
        [DataMember(Name="unit")]
        public string Unit { get; set; }
        [DataMember(Name = "good_sn")]
        public string GoodSn { get; set; }

        /// <summary>
        /// 是否允许外带
        /// </summary>
        [DataMember(Name = "allow_take_out")]
        public bool AllowTakeOut { get; set; }
        [DataMember(Name = "join_store")]
        public bool JoinStore { get; set; }

        /// <summary>
        /// 拼音简码
        /// </summary>
        [DataMember(Name="pynumber")]
        public string Pynumber { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        [DataMember(Name="good_sort")]
        public string GoodSort { get; set; }
        /// <summary>
        /// 菜单描述
        /// </summary>
        [DataMember(Name="detail")]
        public string Detail { get; set; }
        /// <summary>
        /// The retail_* strings below arrive alongside the IsRetail flag. Nothing in this class
        /// checks one against the other, so retail values are stored as sent whatever IsRetail
        /// holds.
        /// </summary>
        [DataMember(Name = "is_retail")]
        public bool IsRetail { get; set; }
        [DataMember(Name = "retail_total")]
        public string RetailTotal { get; set; }
        [DataMember(Name = "retail_number")]
        public string RetailNumber { get; set; }
        [DataMember(Name = "retail_unit")]
        public string RetailUnit { get; set; }
        [DataMember(Name = "retail_price")]
        public string RetailPrice { get; set; }
        /// <summary>
        /// Status and Goods_type keep their raw strings; this class checks no allowed values.
        /// </summary>
        [DataMember(Name = "status")]
        public string Status { get; set; }
        [DataMember(Name = "goods_type")]
        public string Goods_type { get; set; }
        [DataMember(Name="has_disabled")]
        public bool HasDisabled { get; set; }
        [DataMember(Name="has_component")]
        public bool HasComponent { get; set; }

        [DataMember(Name="is_component_choose")]
        public bool IsComponentChoose { get; set; }
        /// <summary>
        /// 菜品ICON图片高
        /// </summary>
        [IgnoreDataMember]
        public int IconHeight { get; set; }
        /// <summary>
        /// 菜品ICON图片宽
        /// </summary>
        [IgnoreDataMember]
        public int IconWidth { get; set; }
        /// <summary>
        /// 菜品ICON字体大小
        /// </summary>
        [IgnoreDataMember]
        public int IconFontSize { get; set; }
         /// <summary>
        /// 菜品数量
        /// </summary>
        [IgnoreDataMember]
        public int GoodsNum { get; set; }
     }
}
