/*
 * Data contract deriving from PageCondDto that carries an id, a key string, a name and an open
 * flag.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class AutoVoiceCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// 返回的主键
        /// </summary>
        [DataMember]
        public string Key { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// IsOpen is a signed byte that can hold -128 to 127, and an omitted value deserializes as
        /// 0.
        /// </summary>
        [DataMember]
        public SByte IsOpen { get; set; }

    }
}
