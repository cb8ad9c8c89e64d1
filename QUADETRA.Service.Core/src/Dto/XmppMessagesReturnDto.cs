/*
 * Data contract for a message addressed To a recipient and linked by Message_id to another message
 * row, with a body and a DateTime time.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class XmppMessagesReturnDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Message_id { get; set; }

        [DataMember]
        public string Body { get; set; }

        [DataMember]
        public string To { get; set; }

        [DataMember]
        public DateTime Time { get; set; }
    }
}
