/*
 * Holds query criteria for order price records as a data contract. OrderPriceRecordBackCondDto
 * carries the same members, so the two stay aligned only when a change is made in both.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
	[DataContract]
	public class OrderPriceRecordCondDto  : PageCondDto
	{			
				
		[DataMember]
		public int Id
		{ get; set; }			
				
		[DataMember]
		public int OrderId
		{ get; set; }			
				
		[DataMember]
		public int ServerId
		{ get; set; }			
				
				
		[DataMember]
		public string PayType
		{ get; set; }			
				
		[DataMember]
		public int PaymentId
		{ get; set; }			
				
		/// <summary>
		/// IsSyn is an sbyte, the same type the order recycle-table query uses for its IsSyn.
		/// </summary>
		[DataMember]
		public sbyte IsSyn
		{ get; set; }			
				
		[DataMember]
		public decimal Value
		{ get; set; }			
				
				
		[DataMember]
		public string Action
		{ get; set; }			
				
		[DataMember]
		public int Created
		{ get; set; }			
				
				
		[DataMember]
		public string Table
		{ get; set; }			
				
		[DataMember]
		public int PrimaryId
		{ get; set; }			
				
				
		[DataMember]
		public string Log
		{ get; set; }			
				
		[DataMember]
		public int CashierId
		{ get; set; }			
				
		[DataMember]
		public sbyte IsDelete
		{ get; set; }			
				
		[DataMember]
		public int RefundNum
		{ get; set; }
	}
}
