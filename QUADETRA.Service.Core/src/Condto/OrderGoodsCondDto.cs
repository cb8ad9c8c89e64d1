/*
 * Holds query criteria for order line items as a data contract. It shares the recycle-table
 * line-item fields through IsChuancai, then adds ReminderTimes and four Operate fields: a source
 * string, a staff id, a user id and a remark.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
	[DataContract]
	public class OrderGoodsCondDto  : PageCondDto
	{			
				
		[DataMember]
		public int Id
		{ get; set; }			
				
		[DataMember]
		public int OrderId
		{ get; set; }			
				
		[DataMember]
		public int GoodsId
		{ get; set; }			
				
		/// <summary>
		/// GoodsNum and Price are decimals, so a quantity like 1.5 and a price like 12.80 keep
		/// their exact values.
		/// </summary>
		[DataMember]
		public decimal GoodsNum
		{ get; set; }			
				
		[DataMember]
		public decimal Price
		{ get; set; }			
				
		[DataMember]
		public int KindsId
		{ get; set; }			
				
		[DataMember]
		public sbyte IsHuacai
		{ get; set; }			
				
		[DataMember]
		public sbyte IsDelete
		{ get; set; }			
				
				
		[DataMember]
		public string Remark
		{ get; set; }			
				
		[DataMember]
		public sbyte IsGive
		{ get; set; }			
				
		[DataMember]
		public int EventId
		{ get; set; }			
				
		[DataMember]
		public int HuacaiState
		{ get; set; }			
				
		[DataMember]
		public int WindowId
		{ get; set; }			
				
		[DataMember]
		public int SeatId
		{ get; set; }			
				
		/// <summary>
		/// UpdateTime is a long, while PassedTime below is a DateTime.
		/// </summary>
		[DataMember]
		public long UpdateTime
		{ get; set; }			
				
		[DataMember]
		public int RetailNumber
		{ get; set; }			
				
		[DataMember]
		public decimal RetailPrice
		{ get; set; }			
				
		[DataMember]
		public sbyte IsPassed
		{ get; set; }			
				
				
		[DataMember]
		public DateTime PassedTime
		{ get; set; }			
				
		[DataMember]
		public sbyte IsTempChangePrice
		{ get; set; }			
				
				
		[DataMember]
		public string ReminderStatus
		{ get; set; }			
				
		[DataMember]
		public int UpdateNumber
		{ get; set; }			
				
		[DataMember]
		public int Weight
		{ get; set; }			
				
				
		[DataMember]
		public string GoodsType
		{ get; set; }			
				
		[DataMember]
		public int IsPrintKitchen
		{ get; set; }			
				
		[DataMember]
		public int DishKitchenStatus
		{ get; set; }			
				
		[DataMember]
		public int IsChuancai
		{ get; set; }			
				
		/// <summary>
		/// ReminderTimes is an int counter that sits beside the string ReminderStatus.
		/// </summary>
		[DataMember]
		public int ReminderTimes
		{ get; set; }			
				
				
		[DataMember]
		public string OperateFrom
		{ get; set; }			
				
		/// <summary>
		/// OperateStaffId and OperateUserId are separate int ids, and either one reads as 0 when
		/// unset.
		/// </summary>
		[DataMember]
		public int OperateStaffId
		{ get; set; }			
				
		[DataMember]
		public int OperateUserId
		{ get; set; }			
				
				
		[DataMember]
		public string OperateRemark
		{ get; set; }
	}
}
