/*
 * Holds query criteria for order debt entries as a data contract, tying an order to a staff id and
 * a member id with a contact name, mobile and amount.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
	[DataContract]
	public class OrderDebtsCondDto  : PageCondDto
	{			
				
		[DataMember]
		public int Id
		{ get; set; }			
				
		[DataMember]
		public int OrderId
		{ get; set; }			
				
		[DataMember]
		public int StaffId
		{ get; set; }			
				
				
		[DataMember]
		public string Mobile
		{ get; set; }			
				
				
		[DataMember]
		public string Name
		{ get; set; }			
				
		/// <summary>
		/// Price is a decimal, so amounts keep exact decimal fractions.
		/// </summary>
		[DataMember]
		public decimal Price
		{ get; set; }			
				
		[DataMember]
		public int Active
		{ get; set; }			
				
				
		[DataMember]
		public int Created
		{ get; set; }			
				
				
		[DataMember]
		public int Updated
		{ get; set; }
				
		[DataMember]
		public int MemberId
		{ get; set; }
	}
}
