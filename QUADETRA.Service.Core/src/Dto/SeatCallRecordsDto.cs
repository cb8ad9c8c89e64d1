/*
 * Records one entry for a Seat_id: Role, Staff_id and Staff_name, the Action and Content strings,
 * an Is_done int and From, as a serializable contract without logic.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class SeatCallRecordsDto
    {
        [DataMember]
        public int Id { set; get; }
        [DataMember]
        public string Role { set; get; }
        [DataMember]
        public int Staff_id { set; get; }
        [DataMember]
        public string Staff_name { set; get; }
        [DataMember]
        public string Action { set; get; }
        [DataMember]
        public string Content { set; get; }
        [DataMember]
        public int Seat_id { set; get; }
        [DataMember]
        public int Is_done { set; get; }
        [DataMember]
        public string From { set; get; }
        /// <summary>
        /// Created and Updated are ints here, while QueuedTasksDto and ReservationDto type their
        /// Created member as DateTime.
        /// </summary>
        [DataMember]
        public int Created { set; get; }
        [DataMember]
        public int Updated { set; get; }
    }
}
