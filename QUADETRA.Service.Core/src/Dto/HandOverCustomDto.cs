/*
 * Holds one decimal Value of a given string Type for a custom entry, tied to a hand-over record
 * through C_hand_over_id.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class HandOverCustomDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Custom_id { get; set; }
        [DataMember]
        public int C_hand_over_id { get; set; }
        [DataMember]
        public decimal Value { get; set; }
        [DataMember]
        public string Type { get; set; }
    }
}
