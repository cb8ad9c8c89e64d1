using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// Filter for paged XMPP messages received from a sender.
    /// </summary>
    [DataContract]
    public class XmppMessagesCondDto : PageCondDto
    {
		/// <summary>
		/// ID
		/// </summary>
		[DataMember]
		public int Id { get; set; }
		/// <summary>
		/// 发送人
		/// </summary>
		[DataMember]
		public string From { get; set; }
		/// <summary>
		/// 消息内容
		/// </summary>
		[DataMember]
		public string Body { get; set; }
		/// <summary>
		/// 发送时间
		/// </summary>
		[DataMember]
		public DateTime Time { get; set; }
		/// <summary>
		/// QueueTaskId has no description in the code; it is serialized like the other members.
		/// </summary>
		[DataMember]
		public int QueueTaskId { get; set; }
    }
}
