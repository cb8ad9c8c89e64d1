using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// Filter for paged WeChat users linked to a member through MemberId.
    /// </summary>
    [DataContract]
    public class WchatUsersCondDto : PageCondDto
    {
		/// <summary>
		/// 主键ID
		/// </summary>
		[DataMember]
		public int Id { get; set; }
		/// <summary>
		/// 微信昵称
		/// </summary>
		[DataMember]
		public string Nickname { get; set; }
		/// <summary>
		/// 微信头像
		/// </summary>
		[DataMember]
		public string Headimgurl { get; set; }
		/// <summary>
		/// 微信性别
		/// </summary>
		[DataMember]
		public int Sex { get; set; }
		/// <summary>
		/// 用户ID
		/// </summary>
		[DataMember]
		public int MemberId { get; set; }
		/// <summary>
		/// 消息个数
		/// </summary>
		[DataMember]
		public int MsgNum { get; set; }
		/// <summary>
		/// 未读消息数
		/// </summary>
		[DataMember]
		public int NotReadMsgNum { get; set; }
		/// <summary>
		/// 创建时间
		/// </summary>
		[DataMember]
		public int Created { get; set; }
		/// <summary>
		/// 备注
		/// </summary>
		[DataMember]
		public string Remark { get; set; }
		/// <summary>
		/// 修改时间
		/// </summary>
		[DataMember]
		public int Updated { get; set; }
    }
}
