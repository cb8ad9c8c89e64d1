/*
 * Data contract deriving from PageCondDto that carries an activity id, name, start and end time,
 * and type as serializable members.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class ActivityCondDto : PageCondDto
    {
        /// <summary>
        /// Id is a non-nullable int, so a message that leaves it out deserializes as 0.
        /// </summary>
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// 优惠名称
        /// </summary>
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        [DataMember]
        public System.DateTime StartTime { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        [DataMember]
        public System.DateTime EndTime { get; set; }
        /// <summary>
        /// ActiveType is a free string, and this class defines no set of allowed values for it.
        /// </summary>
        [DataMember]
        public string ActiveType { get; set; }

    }
}
