/*
 * Describes a reception printer setup: unique identifier, name, brand, device sid, paper width,
 * Times count, and created and updated times, serialized through DataContract.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class ReceptionPrintSettingCondDto: PageCondDto
    {
        #region 字段

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string UniqueIdentifier { get; set; }

        /// <summary>
        /// PaperWidth is a string, as in PrinterCondDto, so no unit or number parsing happens here.
        /// </summary>
        [DataMember]
        public string PaperWidth { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Created { get; set; }

        [DataMember]
        public int Updated { get; set; }

        [DataMember]
        public string DeviceSid { get; set; }

        [DataMember]
        public string Brand { get; set; }

        [DataMember]
        public int Times { get; set; }
        
        #endregion
    }
}
