/*
 * Data contract that describes a choice group by Choose_id, with a Good_id, a display name and an
 * integer Total, and it has no Id field of its own.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// c_goods_component_choose表
    /// </summary> 
    [DataContract]
    public class GoodsComponentChooseDto
    {
        [DataMember]
        public int Choose_id { get; set; }

        /// <summary>
        /// 组成商品id
        /// </summary> 
        [DataMember]
        public int Good_id { get; set; }

        [DataMember]
        public string Choose_name { get; set; }

        [DataMember]
        public int Total { get; set; }
    }
}
