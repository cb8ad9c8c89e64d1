/*
 * Describes one hand-over record with its cashier, device, time span and a string Body. Only
 * [DataMember] properties are serialized, and omitted ones default to 0 or null.
 */
using System;
using System.Runtime.Serialization;
namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class HandOverDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Server_id { get; set; }
        /// <summary>
        /// Vcode is Int64, so it can hold values above int's limit of 2,147,483,647 that the other
        /// ids here cannot.
        /// </summary>
        [DataMember]
        public Int64 Vcode { get; set; }
        [DataMember]
        public int User_id { get; set; }
        [DataMember]
        public int Cashier_id { get; set; }
        /// <summary>
        /// Start_time and End_time are ints, and nothing here checks that End_time is not before
        /// Start_time.
        /// </summary>
        [DataMember]
        public int Start_time { get; set; }
        [DataMember]
        public int End_time { get; set; }
        [DataMember]
        public string Cashier_name { get; set; }
        [DataMember]
        public string Device_id { get; set; }
        [DataMember]
        public int Is_hand_over { get; set; }
        [DataMember]
        public string Body { get; set; }
    }
}
