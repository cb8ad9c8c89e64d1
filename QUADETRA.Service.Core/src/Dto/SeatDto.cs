/*
 * Describes one seat as a serializable contract: No, Maximum, C_room_type_id, Reservation_id,
 * Combine_id, Code, a Qrcode_random string, Seat_url, and the Active, Pre_check_flg, Is_del and
 * Updated ints.
 */
using System.Runtime.Serialization;


namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class SeatDto
    {
        [DataMember]
        public int Id { set; get; }
        [DataMember]
        public int User_id { set; get; }
        /// <summary>
        /// No is a string, so a value such as 08 keeps its leading zero.
        /// </summary>
        [DataMember]
        public string No { set; get; }
        [DataMember]
        public string Qrcode_random { set; get; }
        [DataMember]
        public int Maximum { set; get; }
        [DataMember]
        public int C_room_type_id { set; get; }
        [DataMember]
        public int Active { set; get; }
        [DataMember]
        public int Reservation_id { set; get; }
        [DataMember]
        public string Seat_url { set; get; }
        [DataMember]
        public int Combine_id { set; get; }
        [DataMember]
        public int Code { set; get; }
        [DataMember]
        public int Pre_check_flg { set; get; }
        [DataMember]
        public int Is_del { set; get; }
        [DataMember]
        public int Updated { set; get; }
        /// <summary>
        /// ClientId is an int here but a string in RoomDto.
        /// </summary>
        [DataMember]
        public int ClientId { set; get; }
    }
}
