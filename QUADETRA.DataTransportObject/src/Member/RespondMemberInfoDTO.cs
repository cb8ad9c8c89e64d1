/*
 * Response wrapper whose only content is the member object under the "member" key.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Member
{
    [DataContract]
    public class RespondMemberInfoDTO
    {
        [DataMember(Name = "member")]
        public MemberInfoDTO MemberInfo { get; set; }
    }
}
