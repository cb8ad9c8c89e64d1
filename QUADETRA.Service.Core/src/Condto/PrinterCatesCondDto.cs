/*
 * Links a printer to a category through PrinterId and CateId, with its own Id, as a serializable
 * PageCondDto subtype.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class PrinterCatesCondDto: PageCondDto
    {
        #region 字段

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int PrinterId { get; set; }

        [DataMember]
        public int CateId { get; set; }
        
        #endregion
    }
}
