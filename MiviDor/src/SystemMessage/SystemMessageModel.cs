/*
 * Data contracts for a system message: lower-case JSON keys map to properties, and description is
 * itself an object holding a title and a numeric id.
 */
using System.Runtime.Serialization;

namespace MiviDor.SystemMessage
{
    [DataContract]
    public class SystemMessageContentModel
    {
        [DataMember(Name = "title")]
        public string Title { get; set; }

        [DataMember(Name = "id")]
        public int Id { get; set; }
    }
    [DataContract]
    public class SystemMessageModel
    {
        [DataMember(Name ="title")]
        public string Title { get; set; }

        [DataMember(Name = "description")]
        public SystemMessageContentModel Description { get; set; }
    }
}
