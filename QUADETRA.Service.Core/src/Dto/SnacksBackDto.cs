/*
 * Data contract for a snack order record, holding server and order ids, creation time, mark,
 * payment flag and serial fields. SnacksDto carries the same members plus Seat_id, so data can be
 * copied between the two by member name.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class SnacksBackDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Server_id { get; set; }

        [DataMember]
        public int Order_id { get; set; }

        /// <summary>
        /// A DateTime left unset serializes as DateTime.MinValue, not as an empty value.
        /// </summary>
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
    }
}
