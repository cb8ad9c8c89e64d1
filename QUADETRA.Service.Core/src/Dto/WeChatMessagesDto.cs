/*
 * Data contract for a message that carries the sender's id, nickname, head image and sex on each
 * message. Msg_id is an Int64 and Created is a DateTime, unlike the string and int forms used in
 * WchatMessagesDto.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class WeChatMessagesDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Server_id { get; set; }

        [DataMember]
        public Int64 Msg_id { get; set; }

        [DataMember]
        public string Msg_type { get; set; }

        [DataMember]
        public string Content { get; set; }

        [DataMember]
        public int Is_new { get; set; }

        [DataMember]
        public int User_id { get; set; }

        [DataMember]
        public string User_nickname { get; set; }

        [DataMember]
        public string User_head { get; set; }

        [DataMember]
        public int User_sex { get; set; }

        [DataMember]
        public DateTime Created { get; set; }
    }
}
