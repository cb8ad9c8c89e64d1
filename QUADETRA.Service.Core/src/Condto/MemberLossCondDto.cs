/*
 * A standalone, non-paged DataContract that pairs a MemberId with free-text Act and Mark strings.
 */
using System.Runtime.Serialization;
namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class MemberLossCondDto
    {
        [DataMember]
        public int MemberId { get; set; }

        [DataMember]
        public string Act { get; set; }
        [DataMember]
        public string Mark { get; set; }
    }
}
