using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// Filter for paged WeChat chat messages; MsgId is a string here, while WeChatMessagesCondDto
    /// uses a long.
    /// </summary>
    [DataContract]
    public class WchatMessagesCondDto : PageCondDto
    {
		/// <summary>
		/// 主键ID
		/// </summary>
		[DataMember]
		public int Id { get; set; }
		/// <summary>
		/// 商家关联ID
		/// </summary>
		[DataMember]
		public int ServerId { get; set; }
		/// <summary>
		/// 微信用户ID
		/// </summary>
		[DataMember]
		public int CWchatUserId { get; set; }
		/// <summary>
		/// 消息ID
		/// </summary>
		[DataMember]
		public string MsgId { get; set; }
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
		/// 是否新消息
		/// </summary>
		[DataMember]
		public sbyte IsNew { get; set; }
		/// <summary>
		/// 创建时间
		/// </summary>
		[DataMember]
		public int Created { get; set; }
		/// <summary>
		/// 修改时间
		/// </summary>
		[DataMember]
		public int Updated { get; set; }
		/// <summary>
		/// 小票详情
		/// </summary>
		[DataMember]
		public string SourceObject { get; set; }
    }
}
