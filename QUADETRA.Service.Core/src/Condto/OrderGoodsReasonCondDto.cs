/*
 * Holds query criteria for reasons attached to an order line item as a data contract, keyed by
 * order, line item, type, staff and type-reason ids, with free-text Reason.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
	[DataContract]
	public class OrderGoodsReasonCondDto  : PageCondDto
	{			
				
		[DataMember]
		public int Id
		{ get; set; }			
				
		[DataMember]
		public int OrderId
		{ get; set; }			
				
		[DataMember]
		public int OrderGoodsId
		{ get; set; }			
				
		[DataMember]
		public int TypeId
		{ get; set; }			
				
		[DataMember]
		public int StaffId
		{ get; set; }			
				
		[DataMember]
		public int TypeReasonId
		{ get; set; }			
				
				
		[DataMember]
		public string Reason
		{ get; set; }
	}
}
