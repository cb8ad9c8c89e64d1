/*
 * Carries printer data: IP, name, brand, type, mark, server id, paper size, Times and Active ints,
 * and sbyte IsPrintCode and IsPrintLabel flags, all DataContract members on PageCondDto.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class PrinterCondDto: PageCondDto
    {
        #region 字段

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Ip { get; set; }

        [DataMember]
        public int Times { get; set; }

        [DataMember]
        public int Active { get; set; }

        [DataMember]
        public string Mark { get; set; }

        [DataMember]
        public int ServerId { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Brand { get; set; }

        /// <summary>
        /// Paper width and height are strings, not numbers, so any unit or format text passes
        /// through unparsed.
        /// </summary>
        [DataMember]
        public string PaperWidth { get; set; }

        [DataMember]
        public string PaperHeight { get; set; }

        [DataMember]
        public sbyte IsPrintCode { get; set; }

        [DataMember]
        public sbyte IsPrintLabel { get; set; }
        
        #endregion
    }
}
