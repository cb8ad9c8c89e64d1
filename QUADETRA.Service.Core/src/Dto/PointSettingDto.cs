/*
 * Holds one user's point settings: an Enabled flag, a base level, a gain type string and an
 * integer Rate, so a fractional rate cannot be represented.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class PointSettingDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int User_id { get; set; }
        [DataMember]
        public int Enabled { get; set; }
        [DataMember]
        public int Base_level { get; set; }
        [DataMember]
        public string Gain_type { get; set; }
        [DataMember]
        public int Rate { get; set; }
    }
}
