/*
 * Data contract for a message linked to a user by C_wchat_user_id, with message id and type,
 * content, an int new-message flag, and int created and updated times. Msg_id is a string here,
 * unlike the Int64 Msg_id in WeChatMessagesDto.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class WchatMessagesDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Server_id { get; set; }

        [DataMember]
        public int C_wchat_user_id { get; set; }

        [DataMember]
        public string Msg_id { get; set; }

        [DataMember]
        public string Msg_type { get; set; }

        [DataMember]
        public string Content { get; set; }

        [DataMember]
        public int Is_new { get; set; }

        [DataMember]
        public int Created { get; set; }

        [DataMember]
        public int Updated { get; set; }

        [DataMember]
        public string Source_object { get; set; }
    }
}
