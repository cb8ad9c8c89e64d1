/*
 * Holds per-printer settings keyed by PrinterId, with cut type, goods type, range and area all
 * kept as strings; unlike its sibling types, it has no Id member.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class PrinterSettingCondDto: PageCondDto
    {
        #region 字段

        [DataMember]
        public int PrinterId { get; set; }

        [DataMember]
        public string PrintCutType { get; set; }

        [DataMember]
        public string PrintGoodsType { get; set; }

        [DataMember]
        public string PrintRange { get; set; }

        [DataMember]
        public string PrintArea { get; set; }
        
        #endregion
    }
}
