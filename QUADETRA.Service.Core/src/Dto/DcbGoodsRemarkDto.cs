/*
 * Data contract that holds an Id and one integer Goods_remark_id, and nothing else.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// c_dcb_goods_remark表
    /// </summary> 
    [DataContract]
    public class DcbGoodsRemarkDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Goods_remark_id { get; set; }
    }
}
