/*
 * Data contract that ties a goods id and a kinds id to a Sn string, alongside its own Id.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// c_dcb_goods表
    /// </summary> 
    [DataContract]
    public class DcbGoodsDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Goods_id { get; set; }

        [DataMember]
        public int Kinds_id { get; set; }

        [DataMember]
        public string Sn { get; set; }
    }
}
