/*
 * Holds one log entry of a string Key and Content, with Created as an integer rather than a
 * DateTime.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class LogDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Key { get; set; }
        [DataMember]
        public string Content { get; set; }
        [DataMember]
        public int Created { get; set; }
    }
}
