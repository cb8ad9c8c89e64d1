using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// Filter for a paged voucher query; the coupon fields below change meaning with
    /// CouponRuleType.
    /// </summary>
    [DataContract]
    public class VouchersCondDto : PageCondDto
    {
		/// <summary>
		/// 自增
		/// </summary>
		[DataMember]
		public int Id { get; set; }
		/// <summary>
		/// 用户 ID
		/// </summary>
		[DataMember]
		public int UserId { get; set; }
		/// <summary>
		/// 抵用券名称
		/// </summary>
		[DataMember]
		public string Name { get; set; }
		/// <summary>
		/// 开始使用时间
		/// </summary>
		[DataMember]
		public DateTime StartTime { get; set; }
		/// <summary>
		/// 开始截止时间
		/// </summary>
		[DataMember]
		public DateTime EndTime { get; set; }
		/// <summary>
		/// 消费次数
		/// </summary>
		[DataMember]
		public int ConsumeTimes { get; set; }
		/// <summary>
		/// 抵用券抵扣类型，discount 折扣 cash 现金
		/// </summary>
		[DataMember]
		public string CouponRuleType { get; set; }
		/// <summary>
		/// 抵用券抵扣值，一折9折的9的值
		/// </summary>
		[DataMember]
		public decimal CouponDiscountValue { get; set; }
		/// <summary>
		/// 现金抵用券时此字段起作用，value 固定值、rule 抵用规则
		/// </summary>
		[DataMember]
		public string CouponCashType { get; set; }
		/// <summary>
		/// 现金抵用券时此字段起作用，当篇抵用券固定值时用到
		/// </summary>
		[DataMember]
		public decimal CouponCashValue { get; set; }
		/// <summary>
		/// 总共可用张数
		/// </summary>
		[DataMember]
		public int Count { get; set; }
		/// <summary>
		/// Url has no description in the code; it is serialized like the other members.
		/// </summary>
		[DataMember]
		public string Url { get; set; }
    }
}
