/*
 * Reply to the earnest check: a Member flag and a nested MemberInfo that holds the member's name,
 * sid and mobile, each bound by its DataMember name.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.PredetermineModel.PredetermineInfo
{
    [DataContract]
    public class RespondCancelReservationOperationHasEarnestDTO
    {
        [DataMember(Name="member")]
        public bool Member { get; set; }

        /// <summary>
        /// Null until something assigns it; nothing in this code ties it to the Member flag.
        /// </summary>
        [DataMember(Name="member_info")]
        public RespondCancelReservationOperationHasEarnestMemberInfoDTO MemberInfo { get; set; }
    }

    [DataContract]
    public class RespondCancelReservationOperationHasEarnestMemberInfoDTO
    {
        [DataMember(Name="name")]
        public string Name { get; set; }

        [DataMember(Name="sid")]
        public string SID { get; set; }

        [DataMember(Name="mobile")]
        public string Mobile { get; set; }
    }
}
