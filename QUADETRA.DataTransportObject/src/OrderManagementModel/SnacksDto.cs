/*
 * Maps a snack order record: integer ids for itself, the server, the order and the seat, a
 * DateTime creation time, a mark, an int pay flag, a numeric serial with its text code, and the
 * origin.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.OrderManagementModel
{
    [DataContract]
    public class SnacksDto
    {
        #region DataMember
        [DataMember(Name = "id")]
        public int Id { get; set; }

        [DataMember(Name = "server_id")]
        public int Server_id { get; set; }

        [DataMember(Name = "order_id")]
        public int Order_id { get; set; }

        /// <summary>
        /// Created is a DateTime here, not the string or int used by other records, so the
        /// "created" value must come in a date form the serializer accepts.
        /// </summary>
        [DataMember(Name = "created")]
        public DateTime Created { get; set; }

        [DataMember(Name = "mark")]
        public string Mark { get; set; }

        [DataMember(Name = "is_pay")]
        public int Is_pay { get; set; }

        [DataMember(Name = "serial")]
        public int Serial { get; set; }

        [DataMember(Name = "serial_code")]
        public string Serial_code { get; set; }

        [DataMember(Name = "from")]
        public string From { get; set; }

        [DataMember(Name = "seat_id")]
        public int Seat_id { get; set; }
        #endregion
    }
}
