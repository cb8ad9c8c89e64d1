/*
 * Data contract deriving from PageCondDto that holds a factory number string and its update time.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class DcbFactoryNoCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// 工号
        /// </summary>
        [DataMember]
        public string FactoryNo { get; set; }
        /// <summary>
        /// UpdateTime is a non-nullable DateTime, so it deserializes as DateTime.MinValue when
        /// omitted.
        /// </summary>
        [DataMember]
        public DateTime UpdateTime { get; set; }

    }
}
