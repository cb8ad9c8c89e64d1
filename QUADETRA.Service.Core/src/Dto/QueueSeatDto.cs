/*
 * Stores a Number against a Room_type_id for a Server_id and Queue_id. Every member is an int, so
 * an absent member deserializes as 0, not null.
 */
using System.Runtime.Serialization;


namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class QueueSeatDto
    {
        [DataMember]
        public int Id { set; get; }
        [DataMember]
        public int Server_id { set; get; }
        [DataMember]
        public int Queue_id { set; get; }
        [DataMember]
        public int Room_type_id { set; get; }
        [DataMember]
        public int Number { set; get; }
        [DataMember]
        public int Created { set; get; }
    }
}
