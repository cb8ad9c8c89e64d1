/*
 * Data contract for one option in a choice group, keyed by Choose_id, the same field name
 * GoodsComponentChooseDto uses for the group. Here the kind field is Kind_id, while
 * GoodsComponentDto spells it Kinds_id.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// c_goods_component_choose_detail表
    /// </summary> 
    [DataContract]
    public class GoodsComponentChooseDetailDto
    {
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// 选择分组id
        /// </summary> 
        [DataMember]
        public int Choose_id { get; set; }

        /// <summary>
        /// 组成商品id
        /// </summary> 
        [DataMember]
        public int Good_id { get; set; }

        /// <summary>
        /// 组成商品的菜品类型id
        /// </summary> 
        [DataMember]
        public int Kind_id { get; set; }
    }
}
