/*
 * Data contract for a takeaway order that extends the member set of TakeawayOrderBackDto. It adds
 * a third-party id, serial and price, plus a delivery price and type. Here User_id and Member_id
 * are ints and the contact fields are spelled Contact_, so converting from the string-typed
 * variant needs explicit parsing and renaming.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class TakeawayOrderDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Id_server { get; set; }

        /// <summary>
        /// An int User_id cannot hold a non-numeric id of the kind the string field in
        /// TakeawayOrderBackDto allows; left unset, it serializes as 0.
        /// </summary>
        [DataMember]
        public int User_id { get; set; }

        [DataMember]
        public int Order_id { get; set; }

        [DataMember]
        public int Member_id { get; set; }

        [DataMember]
        public string Contact_name { get; set; }

        [DataMember]
        public string Contact_phone { get; set; }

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

        [DataMember]
        public string Thirdpart_id { get; set; }

        [DataMember]
        public string Thirdpart_serial { get; set; }

        /// <summary>
        /// Thirdpart_price and Deliver_Price are decimal amounts kept apart from Takeaway_price,
        /// and nothing in this type relates the three to each other.
        /// </summary>
        [DataMember]
        public decimal Thirdpart_price { get; set; }

        [DataMember]
        public decimal Deliver_Price { get; set; }

        [DataMember]
        public string Deliver_Type { get; set; }
    }
}
