/*
 * Holds query criteria for point settings per user as a data contract: an int Enabled value, a
 * base level, a gain type string and an integer rate.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
	[DataContract]
	public class PointSettingCondDto  : PageCondDto
	{			
				
		[DataMember]
		public int Id
		{ get; set; }			
				
		[DataMember]
		public int UserId
		{ get; set; }			
				
		[DataMember]
		public int Enabled
		{ get; set; }			
				
				
		[DataMember]
		public int BaseLevel
		{ get; set; }			
				
				
		[DataMember]
		public string GainType
		{ get; set; }			
				
				
		[DataMember]
		public int Rate
		{ get; set; }
	}
}
