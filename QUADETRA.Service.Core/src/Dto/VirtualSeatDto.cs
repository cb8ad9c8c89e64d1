/*
 * Data contract for a numbered seat owned by a user. Is_del and Updated are ints, so the deletion
 * flag and the update time both travel as plain numbers.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class VirtualSeatDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int User_id { get; set; }

        [DataMember]
        public int No { get; set; }

        [DataMember]
        public int Is_del { get; set; }

        [DataMember]
        public int Updated { get; set; }
    }
}
