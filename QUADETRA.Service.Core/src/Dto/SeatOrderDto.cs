/*
 * Serializable record of a seat order, holding client, order and seat ids, the number of persons,
 * a decimal earnest amount and a cancel reason. Only the properties marked DataMember are
 * serialized.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class SeatOrderDto
    {
        [DataMember]
        public int Client_id { get; set; }

        [DataMember]
        public int Order_id { get; set; }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Seat_id { get; set; }

        [DataMember]
        public int Persons { get; set; }

        [DataMember]
        public decimal Earnest { get; set; }

        [DataMember]
        public string Cancel_reason { get; set; }
    }
}
