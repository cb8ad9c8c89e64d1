/*
 * Data contract that assigns a feature to a user, with an alias and a string Data payload.
 * Features_pid is an int id held alongside Feature_id.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class UserFeaturesDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Feature_id { get; set; }

        [DataMember]
        public string Alias { get; set; }

        [DataMember]
        public int User_id { get; set; }

        [DataMember]
        public string Data { get; set; }

        [DataMember]
        public int Features_pid { get; set; }
    }
}
