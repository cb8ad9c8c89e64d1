/*
 * Data contract deriving from PageCondDto that relates a goods id and a kinds id to an Sn string.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// DataContractSerializer serializes only the members marked [DataMember]; when absent, the
    /// three ints read 0 and Sn reads null.
    /// </summary>
    [DataContract]
    public class DcbGoodsCondDto : PageCondDto
    {
        /// <summary>
        /// ID
        /// </summary>
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// 商品id
        /// </summary>
        [DataMember]
        public int GoodsId { get; set; }
        /// <summary>
        /// 种类ID
        /// </summary>
        [DataMember]
        public int KindsId { get; set; }
        /// <summary>
        /// 编号
        /// </summary>
        [DataMember]
        public string Sn { get; set; }

    }
}
