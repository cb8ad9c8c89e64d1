/*
 * Data contract for a message with a From sender, a body and a DateTime time, linked to a queue
 * task through Queue_task_id.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class XmppMessagesDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string From { get; set; }

        [DataMember]
        public string Body { get; set; }

        [DataMember]
        public DateTime Time { get; set; }

        [DataMember]
        public int Queue_task_id { get; set; }
    }
}
