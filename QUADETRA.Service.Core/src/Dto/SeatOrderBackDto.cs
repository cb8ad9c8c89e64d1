/*
 * Carries Client_id, Order_id, Id, Seat_id, Persons, an Earnest amount and a Cancel_reason. Every
 * id except Client_id is a string, unlike the int ids in SeatDto and ReservationDto, so matching
 * them needs conversion.
 */
using System.Runtime.Serialization;


namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class SeatOrderBackDto
    {
        [DataMember]
        public int Client_id { set; get; }
        [DataMember]
        public string Order_id { set; get; }
        [DataMember]
        public string Id { set; get; }
        [DataMember]
        public string Seat_id { set; get; }
        [DataMember]
        public string Persons { set; get; }
        [DataMember]
        public decimal Earnest { set; get; }
        [DataMember]
        public string Cancel_reason { set; get; }
    }
}
