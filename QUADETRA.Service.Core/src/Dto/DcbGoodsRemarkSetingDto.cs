/*
 * Data contract that holds an Id and one integer Goods_remark_seting_id. Each member serializes
 * under its property name, so renaming a property changes the contract.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// c_dcb_goods_remark_seting表
    /// </summary> 
    [DataContract]
    public class DcbGoodsRemarkSetingDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Goods_remark_seting_id { get; set; }
    }
}
