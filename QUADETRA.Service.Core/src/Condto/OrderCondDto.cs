/*
 * Holds order query criteria for data-contract serialization; unlike the order recycle-table
 * query, MemberId here is an int and Sn is a long.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{	
	[DataContract]
	public class OrderCondDto  : PageCondDto
	{			
				
		[DataMember]
		public int Id
		{ get; set; }			
				
		[DataMember]
		public int ServerId
		{ get; set; }			
				
				
		[DataMember]
		public int MemberId
		{ get; set; }			
				
				
		[DataMember]
		public long Sn
		{ get; set; }
	}
}
