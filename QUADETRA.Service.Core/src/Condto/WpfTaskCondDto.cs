using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// Filter for paged tasks queued for a device, matched by DeviceSid.
    /// </summary>
    [DataContract]
    public class WpfTaskCondDto : PageCondDto
    {
		/// <summary>
		/// 主键ID
		/// </summary>
		[DataMember]
		public int Id { get; set; }
		/// <summary>
		/// 任务类型
		/// </summary>
		[DataMember]
		public string Action { get; set; }
		/// <summary>
		/// 是否已处理
		/// </summary>
		[DataMember]
		public sbyte IsDone { get; set; }
		/// <summary>
		/// 修改时间
		/// </summary>
		[DataMember]
		public int Updated { get; set; }
		/// <summary>
		/// 设备唯一标识
		/// </summary>
		[DataMember]
		public string DeviceSid { get; set; }
    }
}
