/*
 * Data contract that holds only an Id and an integer Dcbid, with no other fields.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// c_dcb_goods_category表
    /// </summary> 
    [DataContract]
    public class DcbGoodsCategoryDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Dcbid { get; set; }
    }
}
