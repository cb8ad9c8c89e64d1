using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// Filter for a paged seat query; the paging fields come from PageCondDto, and every other
    /// field travels as a WCF data member.
    /// </summary>
    [DataContract]
    public class VirtualSeatCondDto : PageCondDto
    {
		/// <summary>
		/// 主键
		/// </summary>
		[DataMember]
		public int Id { get; set; }
		/// <summary>
		/// 店铺id
		/// </summary>
		[DataMember]
		public int UserId { get; set; }
		/// <summary>
		/// 序号
		/// </summary>
		[DataMember]
		public int No { get; set; }
		/// <summary>
		/// 状态0正常1删除
		/// </summary>
		[DataMember]
		public sbyte IsDel { get; set; }
		/// <summary>
		/// 修改时间
		/// </summary>
		[DataMember]
		public int Updated { get; set; }
    }
}
