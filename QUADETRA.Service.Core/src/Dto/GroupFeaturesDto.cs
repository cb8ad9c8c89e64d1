/*
 * Associates a feature with a group, carrying an integer Open value and a free-form string Data
 * that this contract neither parses nor validates.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class GroupFeaturesDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Feature_id { get; set; }
        [DataMember]
        public int Group_id { get; set; }
        [DataMember]
        public string Data { get; set; }
        [DataMember]
        public int Open { get; set; }
    }
}
