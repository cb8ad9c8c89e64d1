/*
 * Data contract with the same nine members as SnacksBackDto plus Seat_id. A mapping between the
 * two types can copy every shared member by name, but it must supply or drop Seat_id.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class SnacksDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Server_id { get; set; }

        [DataMember]
        public int Order_id { get; set; }

        [DataMember]
        public DateTime Created { get; set; }

        [DataMember]
        public string Mark { get; set; }

        [DataMember]
        public int Is_pay { get; set; }

        [DataMember]
        public int Serial { get; set; }

        [DataMember]
        public string Serial_code { get; set; }

        [DataMember]
        public string From { get; set; }

        /// <summary>
        /// Seat_id stays 0 when no seat is assigned.
        /// </summary>
        [DataMember]
        public int Seat_id { get; set; }
    }
}
