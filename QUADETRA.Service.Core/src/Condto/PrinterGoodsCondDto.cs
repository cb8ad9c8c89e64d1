/*
 * Links a printer to a goods item through PrinterId and GoodsId, with its own Id, as a
 * serializable PageCondDto subtype.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class PrinterGoodsCondDto: PageCondDto
    {
        #region 字段

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int PrinterId { get; set; }

        [DataMember]
        public int GoodsId { get; set; }
        
        #endregion
    }
}
