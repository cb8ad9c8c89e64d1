/*
 * Logs one message send to a kitchen output endpoint, with address, port, message text, error text
 * and a success flag. Its members and types match KitchenOutSendMsgLogDto, but the contract name
 * differs.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class KitchenOutSendMsgLogBackDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public DateTime Created { get; set; }
        [DataMember]
        public string Ip { get; set; }
        /// <summary>
        /// Port is a string, so it is not checked as a number within the 0 to 65535 range.
        /// </summary>
        [DataMember]
        public string Port { get; set; }
        [DataMember]
        public string Msgs { get; set; }
        [DataMember]
        public string Error_info { get; set; }
        [DataMember]
        public string Device_sid { get; set; }
        /// <summary>
        /// Is_suc is an int flag, not a bool, so 0 is also what a missing value reads as.
        /// </summary>
        [DataMember]
        public int Is_suc { get; set; }
        [DataMember]
        public int Soft_type { get; set; }
    }
}
