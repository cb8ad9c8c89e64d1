using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// Filter for paged XMPP replies, linked to the incoming message by MessageId.
    /// </summary>
    [DataContract]
    public class XmppMessagesReturnCondDto : PageCondDto
    {
		/// <summary>
		/// ID
		/// </summary>
		[DataMember]
		public int Id { get; set; }
		/// <summary>
		/// 消息ID
		/// </summary>
		[DataMember]
		public int MessageId { get; set; }
		/// <summary>
		/// 消息内容
		/// </summary>
		[DataMember]
		public string Body { get; set; }
		/// <summary>
		/// 接收人
		/// </summary>
		[DataMember]
		public string To { get; set; }
		/// <summary>
		/// 发送时间
		/// </summary>
		[DataMember]
		public DateTime Time { get; set; }
    }
}
