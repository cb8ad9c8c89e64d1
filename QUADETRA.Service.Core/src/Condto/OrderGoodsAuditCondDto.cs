/*
 * Holds query criteria for audited order line items as a data contract. Its members repeat those
 * of the recycle-table line-item query, with the same names and types in the same order through
 * IsChuancai. After that it adds BatchId, Active and JsData.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{	
	[DataContract]
	public class OrderGoodsAuditCondDto : PageCondDto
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
		/// GoodsNum is a decimal, so a fractional quantity such as 0.5 can be expressed, while
		/// RetailNumber stays an int.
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
				
		/// <summary>
		/// The sbyte flags (IsHuacai, IsDelete, IsGive, IsPassed, IsTempChangePrice) hold -128 to
		/// 127. Each reads as 0 when unset, the same as an explicit 0.
		/// </summary>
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
				
				
		/// <summary>
		/// An unset PassedTime keeps the DateTime default, DateTime.MinValue.
		/// </summary>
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
				
		[DataMember]
		public int BatchId
		{ get; set; }			
				
		[DataMember]
		public int Active
		{ get; set; }
							
				
		/// <summary>
		/// JsData is held as a plain string, and this type does no parsing of it.
		/// </summary>
		[DataMember]
		public string JsData
		{ get; set; }
	}
}
