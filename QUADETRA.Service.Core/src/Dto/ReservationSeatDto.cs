/*
 * Links a Reservation_id to a Seat_id and an Order_id as an all-int serializable contract.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class ReservationSeatDto
    {
        [DataMember]
        public int Id { set; get; }
        [DataMember]
        public int Reservation_id { set; get; }
        [DataMember]
        public int Seat_id { set; get; }
        [DataMember]
        public int Order_id { set; get; }
    }
}
