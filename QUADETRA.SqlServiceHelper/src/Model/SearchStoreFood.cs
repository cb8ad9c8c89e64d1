using DtoMapDtoModel;
using LorveZo.Tool.Common;

namespace LorveZo.SqlServiceHelper.Model
{
    /// <summary>
    /// Result of a search for stock intake. FullName combines the dish name and variant name, and
    /// the ids identify the dish, variant and unit.
    /// </summary>
    public class SearchStoreFood : NotifyObject
    {
        /// <summary>
        /// 菜品名称
        /// </summary>
        [DataField("goodName")]
        public string GoodName { get; set; }
        /// <summary>
        /// 菜品类型
        /// </summary>
        [DataField("kindName")]
        public string KindName { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        [DataField("unitName")]
        public string UnitName { get; set; }
        /// <summary>
        /// 菜品名称 + 菜品类型 
        /// </summary>
        [DataField("fullName")]
        public string FullName { get; set; }
        /// <summary>
        /// Id
        /// </summary>
        [DataField("goodId")]
        public string GoodId { get; set; }
        /// <summary>
        /// Id
        /// </summary>
        [DataField("kindId")]
        public string KindId { get; set; }
        /// <summary>
        /// Id
        /// </summary>
        [DataField("unitId")]
        public int UnitId { get; set; }
    }
}
