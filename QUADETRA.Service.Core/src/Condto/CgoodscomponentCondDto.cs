/*
 * Data contract deriving from PageCondDto that pairs a goods id with a component goods id and a
 * count.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class CgoodscomponentCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// 商品ID
        /// </summary>
        [DataMember]
        public int GoodsId { get; set; }
        /// <summary>
        /// 明细商品ID
        /// </summary>
        [DataMember]
        public int ComponentGoodsId { get; set; }
        /// <summary>
        /// Num is a plain int with no range check here, so zero or negative counts pass through
        /// unchanged.
        /// </summary>
        [DataMember]
        public int Num { get; set; }

    }
}
