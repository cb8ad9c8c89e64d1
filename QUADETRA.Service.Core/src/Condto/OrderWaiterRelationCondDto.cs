/*
 * Holds query criteria for waiter relation records on order line items as a data contract. It
 * carries the ids, goods name, prices, quantity, unit, operation type and time, worker number, and
 * seat and staff names.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
	[DataContract]
	public class OrderWaiterRelationCondDto  : PageCondDto
	{			
				
		[DataMember]
		public int Id
		{ get; set; }			
				
		/// <summary>
		/// COrderGoodsId is an int id kept apart from OrderId and GoodsId.
		/// </summary>
		[DataMember]
		public int COrderGoodsId
		{ get; set; }			
				
		[DataMember]
		public int OrderId
		{ get; set; }			
				
		[DataMember]
		public int GoodsId
		{ get; set; }			
				
				
		[DataMember]
		public string GoodsName
		{ get; set; }			
				
		[DataMember]
		public decimal GoodsPrice
		{ get; set; }			
				
		[DataMember]
		public decimal TotalPrice
		{ get; set; }			
				
		/// <summary>
		/// OperNum is a decimal like GoodsPrice and TotalPrice, so fractional quantities pass
		/// through unchanged.
		/// </summary>
		[DataMember]
		public decimal OperNum
		{ get; set; }			
				
		[DataMember]
		public string Unit
		{ get; set; }			
				
		[DataMember]
		public int OperType
		{ get; set; }			
				
				
		[DataMember]
		public string WorkerNum
		{ get; set; }			
				
				
		[DataMember]
		public DateTime OperTime
		{ get; set; }			
				
				
		[DataMember]
		public string Mark
		{ get; set; }			
				
				
		[DataMember]
		public string SeatName
		{ get; set; }			
				
				
		[DataMember]
		public string StuffName
		{ get; set; }
	}
}
