/*
 * Data contract for a top-level feature entry with its id, alias, name and Feature_id. Unlike
 * UserFeaturesDto, it has no user id or parent id.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class UserRootFeatureDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Alias { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Feature_id { get; set; }
    }
}
