/*
 * Holds one reservation as a serializable contract with no logic: Name and Mobile, Ontime, earnest
 * and payment fields, seat, order and room type ids, cancel and refund data, and the Operator,
 * Member_id, Cashier_id and Staff_id values.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class ReservationDto
    {
        [DataMember]
        public int Id { set; get; }
        [DataMember]
        public int Server_id { set; get; }
        [DataMember]
        public string Name { set; get; }
        [DataMember]
        public string Mobile { set; get; }
        /// <summary>
        /// Ontime, Created and Cancel_time are non-nullable DateTime, so an unset one reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime Ontime { get; set; }
        [DataMember]
        public DateTime Created { get; set; }
        [DataMember]
        public int Expired { set; get; }
        /// <summary>
        /// Earnest is a string here, while Refund_money and the Earnest of QueueWebDto and
        /// SeatOrderBackDto are decimal, so any arithmetic with it needs parsing first.
        /// </summary>
        [DataMember]
        public string Earnest { set; get; }
        [DataMember]
        public int Is_pay { set; get; }
        [DataMember]
        public int Active { set; get; }
        [DataMember]
        public string Error_code { set; get; }
        [DataMember]
        public int User_id { set; get; }
        [DataMember]
        public int Number { get; set; }
        [DataMember]
        public int Pre_lock_time { get; set; }
        [DataMember]
        public int Seat_id { get; set; }
        [DataMember]
        public string From { get; set; }
        [DataMember]
        public int Order_id { get; set; }
        [DataMember]
        public string Mark { get; set; }
        [DataMember]
        public int Is_syn { get; set; }
        [DataMember]
        public string Cancel_reason { get; set; }
        [DataMember]
        public decimal Refund_money { get; set; }
        /// <summary>
        /// Roomtype is an int holding a room type id under a different spelling from the
        /// C_room_type_id used in SeatDto and RoomServicePricesDto.
        /// </summary>
        [DataMember]
        public int Roomtype { get; set; }
        [DataMember]
        public int Is_print { get; set; }
        [DataMember]
        public string Pay_type { get; set; }
        [DataMember]
        public string Use { get; set; }
        [DataMember]
        public DateTime Cancel_time { get; set; }
        [DataMember]
        public string Operator { get; set; }
        [DataMember]
        public int Member_id { get; set; }
        [DataMember]
        public int Cashier_id { get; set; }
        [DataMember]
        public int Staff_id { get; set; }
        /// <summary>
        /// Seat_name sits beside Seat_id as a separate string; nothing here keeps the two in step.
        /// </summary>
        [DataMember]
        public string Seat_name { get; set; }
    }
}
