/*
 * Data contract for one account entry of a hand-over, holding a Custom_id, the hand-over id, a
 * decimal Value and a string Type.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// c_custom_hand_over表
    /// </summary> 
    [DataContract]
    public class CustomHandOverDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Custom_id { get; set; }

        /// <summary>
        /// 交班表的id
        /// </summary> 
        [DataMember]
        public int New_hand_over_id { get; set; }

        /// <summary>
        /// Value is decimal, so amounts stay exact when they are summed.
        /// </summary>
        [DataMember]
        public decimal Value { get; set; }

        /// <summary>
        /// 账目类型
        /// </summary> 
        [DataMember]
        public string Type { get; set; }
    }
}
