/*
 * Holds query criteria for order correction records as a data contract, adding its members to
 * those of PageCondDto.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
	[DataContract]
	public class OrderCorrectRecordCondDto  : PageCondDto
	{			
				
		[DataMember]
		public int Id
		{ get; set; }			
				
		[DataMember]
		public int OrderId
		{ get; set; }			
				
				
		/// <summary>
		/// Vcode is a long here, while the order recycle-table query holds Vcode as a string.
		/// </summary>
		[DataMember]
		public long Vcode
		{ get; set; }
				
				
		[DataMember]
		public int Active
		{ get; set; }			
				
		[DataMember]
		public int RequestNumber
		{ get; set; }			
				
		[DataMember]
		public int CorrectNumber
		{ get; set; }			
				
				
		[DataMember]
		public string Mark
		{ get; set; }			
				
				
		/// <summary>
		/// Created and Updated are ints, not DateTime values.
		/// </summary>
		[DataMember]
		public int Created
		{ get; set; }			
				
				
		[DataMember]
		public int Updated
		{ get; set; }
	}
}
