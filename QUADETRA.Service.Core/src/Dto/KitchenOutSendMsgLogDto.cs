/*
 * Logs one message send to a kitchen output endpoint, with its address, message text, error text,
 * device id, success flag and type.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class KitchenOutSendMsgLogDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public DateTime Created { get; set; }
        [DataMember]
        public string Ip { get; set; }
        [DataMember]
        public string Port { get; set; }
        [DataMember]
        public string Msgs { get; set; }
        [DataMember]
        public string Error_info { get; set; }
        [DataMember]
        public string Device_sid { get; set; }
        [DataMember]
        public int Is_suc { get; set; }
        [DataMember]
        public int Soft_type { get; set; }
    }
}
