using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// Filter for a paged query of cash rules on one voucher, keyed by VoucherId.
    /// </summary>
    [DataContract]
    public class VoucherCashRulesCondDto : PageCondDto
    {
		/// <summary>
		/// 主键
		/// </summary>
		[DataMember]
		public int Id { get; set; }
		/// <summary>
		/// 抵用券ID
		/// </summary>
		[DataMember]
		public int VoucherId { get; set; }
		/// <summary>
		/// 满足金额
		/// </summary>
		[DataMember]
		public decimal Min { get; set; }
		/// <summary>
		/// 表述条件
		/// </summary>
		[DataMember]
		public decimal Max { get; set; }
		/// <summary>
		/// 现金值
		/// </summary>
		[DataMember]
		public decimal Value { get; set; }
    }
}
