/*
 * Data contract that pairs an integer Combine_id with a Seat_id held as a string.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
	/// <summary>
    ///c_combine_seat表
	///</summary>
	[DataContract]    
    public class CombineSeatDto
	{    
		[DataMember]		
		public int Id { get; set; }

		[DataMember]		
		public int Combine_id { get; set; }

		[DataMember]		
		public string Seat_id { get; set; }
    }
}
