/*
 * Data contract for an employee in which Id, Name, Worker_num and Pwd are strings, while
 * Is_delete, Device_id and Group_id are integers that default to 0 when absent.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
	/// <summary>
    ///c_employees表
	///</summary>
	[DataContract]    
    public class EmployeeDto
	{    
		[DataMember]		
		public string Id { get; set; }

		[DataMember]		
		public string Name { get; set; }

		[DataMember]		
		public string Worker_num { get; set; }

		[DataMember]		
		public string Pwd { get; set; }

		[DataMember]		
		public int Is_delete { get; set; }

		[DataMember]		
		public int Device_id { get; set; }

		[DataMember]		
		public int Group_id { get; set; }
    }
}
