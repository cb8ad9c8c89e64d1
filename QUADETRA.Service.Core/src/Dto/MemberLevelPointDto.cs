/*
 * Links a member level, through Level_id, to a Gain_type string and an integer Rate.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class MemberLevelPointDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Level_id { get; set; }
        [DataMember]
        public string Gain_type { get; set; }
        /// <summary>
        /// Rate is an int, so only whole rates can be expressed.
        /// </summary>
        [DataMember]
        public int Rate { get; set; }

    }
}
