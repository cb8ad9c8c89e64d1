/*
 * Holds query criteria for price records in the recycle table as a data contract. Its members
 * match OrderPriceRecordCondDto one for one in name, type and order.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
	[DataContract]
	public class OrderPriceRecordBackCondDto  : PageCondDto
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
				
		[DataMember]
		public sbyte IsSyn
		{ get; set; }			
				
		/// <summary>
		/// Value is a decimal amount, while Created is an int rather than a DateTime.
		/// </summary>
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
				
		/// <summary>
		/// RefundNum is an int count that sits beside the sbyte IsDelete flag.
		/// </summary>
		[DataMember]
		public int RefundNum
		{ get; set; }
	}
}
