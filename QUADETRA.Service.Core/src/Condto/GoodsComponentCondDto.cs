/*
 * Data contract deriving from PageCondDto that links a dish to a component dish with a count, a
 * group id and a kinds id.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class GoodsComponentCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// 菜品ID
        /// </summary>
        [DataMember]
        public int GoodsId { get; set; }
        /// <summary>
        /// 明细菜品ID
        /// </summary>
        [DataMember]
        public int ComponentGoodsId { get; set; }
        /// <summary>
        /// Num is an int with no range limit in this class.
        /// </summary>
        [DataMember]
        public int Num { get; set; }
        /// <summary>
        /// GroupId is an int, so it defaults to 0 when omitted.
        /// </summary>
        [DataMember]
        public int GroupId { get; set; }
        /// <summary>
        /// 菜品种类ID
        /// </summary>
        [DataMember]
        public int KindsId { get; set; }

    }
}
