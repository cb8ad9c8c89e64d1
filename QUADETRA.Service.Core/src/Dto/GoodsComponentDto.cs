/*
 * Data contract that links a goods item to one component goods with an integer Num. Group_id
 * gathers components into a choice group, and Kinds_id sets the component's kind.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// c_goods_component表
    /// </summary> 
    [DataContract]
    public class GoodsComponentDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Goods_id { get; set; }

        [DataMember]
        public int Component_goods_id { get; set; }

        /// <summary>
        /// Num is an integer count, so fractional component quantities cannot be stored.
        /// </summary>
        [DataMember]
        public int Num { get; set; }
        /// <summary>
        /// 选择分组id，同一id组成一个分组
        /// </summary> 
        [DataMember]
        public int Group_id { get; set; }
        /// <summary>
        /// 组成商品的菜品类型id
        /// </summary> 
        [DataMember]
        public int Kinds_id { get; set; }
    }
}
