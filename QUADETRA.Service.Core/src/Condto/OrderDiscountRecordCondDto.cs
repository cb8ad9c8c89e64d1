/*
 * Holds query criteria for an order's discount record as a data contract: the order id, the
 * discount as text and the last update time.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
	[DataContract]
	public class OrderDiscountRecordCondDto  : PageCondDto
	{			
				
		[DataMember]
		public int OrderId
		{ get; set; }		
				
				
		[DataMember]
		public string Discount
		{ get; set; }			
				
				
		[DataMember]
		public DateTime Updated
		{ get; set; }
	}
}
