/*
 * Data contract for an activity with a name, a start and end time, and Active_type kept as a
 * string code.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// c_activity表
    /// </summary> 
    [DataContract]
    public class ActivityDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Start_time and End_time are non-nullable, so an unset value reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        [DataMember]
        public DateTime Start_time { get; set; }

        [DataMember]
        public DateTime End_time { get; set; }

        /// <summary>
        /// 1商家2微信
        /// </summary> 
        [DataMember]
        public string Active_type { get; set; }
    }
}
