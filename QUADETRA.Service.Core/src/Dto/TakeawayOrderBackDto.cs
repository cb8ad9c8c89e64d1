/*
 * Data contract for a takeaway order, with contact, address, scheduled time, earnest, payment,
 * source, price, print count and pay type fields. It shares most members with TakeawayOrderDto.
 * Here, though, User_id and Member_id are strings, and the contact fields are named Contect_name
 * and Contect_phone. As a result, data serialized from one type does not fill those members of the
 * other.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class TakeawayOrderBackDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Id_server { get; set; }

        [DataMember]
        public string User_id { get; set; }

        [DataMember]
        public int Order_id { get; set; }

        [DataMember]
        public string Member_id { get; set; }

        [DataMember]
        public string Contect_name { get; set; }

        [DataMember]
        public string Contect_phone { get; set; }

        [DataMember]
        public DateTime Ontime { get; set; }

        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public string Mark { get; set; }

        [DataMember]
        public DateTime Created { get; set; }

        [DataMember]
        public decimal Earnest { get; set; }

        [DataMember]
        public int Is_pay { get; set; }

        [DataMember]
        public string Cancel_reason { get; set; }

        [DataMember]
        public string Come_from { get; set; }

        /// <summary>
        /// Money members use decimal, so an amount such as 12.50 keeps its exact decimal digits.
        /// </summary>
        [DataMember]
        public decimal Takeaway_price { get; set; }

        [DataMember]
        public int Print_times { get; set; }

        [DataMember]
        public int Active_arr { get; set; }

        [DataMember]
        public string Pay_type { get; set; }

        [DataMember]
        public int At_once { get; set; }
    }
}
