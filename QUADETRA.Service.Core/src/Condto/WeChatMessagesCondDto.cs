using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// Filter for paged WeChat messages with the sender's nickname, head image and sex copied in.
    /// </summary>
    [DataContract]
    public class WeChatMessagesCondDto : PageCondDto
    {
		/// <summary>
		/// 主键ID
		/// </summary>
		[DataMember]
		public int Id { get; set; }
		/// <summary>
		/// 商家ID为User ID
		/// </summary>
		[DataMember]
		public int ServerId { get; set; }
		/// <summary>
		/// 微信消息ID
		/// </summary>
		[DataMember]
		public long MsgId { get; set; }
		/// <summary>
		/// 消息类型:text，voice，image
		/// </summary>
		[DataMember]
		public string MsgType { get; set; }
		/// <summary>
		/// 消息内容
		/// </summary>
		[DataMember]
		public string Content { get; set; }
		/// <summary>
		/// 是否已读
		/// </summary>
		[DataMember]
		public sbyte IsNew { get; set; }
		/// <summary>
		/// 用户ID
		/// </summary>
		[DataMember]
		public int UserId { get; set; }
		/// <summary>
		/// UserNickname, UserHead and UserSex describe the user given by UserId.
		/// </summary>
		[DataMember]
		public string UserNickname { get; set; }
		[DataMember]
		public string UserHead { get; set; }
		[DataMember]
		public sbyte UserSex { get; set; }
		/// <summary>
		/// 创建时间
		/// </summary>
		[DataMember]
		public DateTime Created { get; set; }
    }
}
