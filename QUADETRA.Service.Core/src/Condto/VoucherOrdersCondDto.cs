using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// Filter for a paged query of vouchers issued to members.
    /// </summary>
    [DataContract]
    public class VoucherOrdersCondDto : PageCondDto
    {
		/// <summary>
		/// 主键
		/// </summary>
		[DataMember]
		public int Id { get; set; }
		/// <summary>
		/// 抵用券id
		/// </summary>
		[DataMember]
		public int VoucherId { get; set; }
		/// <summary>
		/// 抵用券是否发送 0未发送 1发送
		/// </summary>
		[DataMember]
		public int Active { get; set; }
		/// <summary>
		/// 用户账号
		/// </summary>
		[DataMember]
		public string Mobile { get; set; }
		/// <summary>
		/// 卡号
		/// </summary>
		[DataMember]
		public string Number { get; set; }
		/// <summary>
		/// 开始使用时间
		/// </summary>
		[DataMember]
		public DateTime StartTime { get; set; }
		/// <summary>
		/// 有效期
		/// </summary>
		[DataMember]
		public DateTime EndTime { get; set; }
		/// <summary>
		/// 添加时间
		/// </summary>
		[DataMember]
		public int Created { get; set; }
        /// <summary>
        /// 是否使用
        /// </summary>
        [DataMember]
        public int IsUse { get; set; }
    }
}
