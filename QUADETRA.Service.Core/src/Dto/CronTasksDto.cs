/*
 * Data contract for a scheduled task row. It holds a job type, a title, a string payload in Data,
 * and timestamps for creation, earliest run, fetch and completion.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
	/// <summary>
    ///c_cron_tasks表
	///</summary>
	[DataContract]    
    public class CronTasksDto
	{    
		[DataMember]		
		public int Id { get; set; }

		[DataMember]		
		public string Jobtype { get; set; }

		[DataMember]		
		public string Title { get; set; }

		[DataMember]		
		public string Data { get; set; }

		[DataMember]		
		public string Name { get; set; }

		[DataMember]		
		public DateTime Created { get; set; }

		/// <summary>
		/// Notbefore, Fetched and Completed are non-nullable DateTime values, so an unset time
		/// reads as DateTime.MinValue rather than null.
		/// </summary>
		[DataMember]		
		public DateTime Notbefore { get; set; }

		[DataMember]		
		public DateTime Fetched { get; set; }

		[DataMember]		
		public DateTime Completed { get; set; }

		/// <summary>
		/// Failed is an integer, and Failure_message carries its accompanying text.
		/// </summary>
		[DataMember]		
		public int Failed { get; set; }

		[DataMember]		
		public string Failure_message { get; set; }

		/// <summary>
		/// 当系统对接外部云端系统的平台适配时，work_key用来定位执行该任务的具体的业务。
		/// 如定位数据库ip+数据库名
		/// </summary>
		[DataMember]		
		public string Workerkey { get; set; }

		/// <summary>
		/// 间隔，单位S
		/// </summary>
		[DataMember]		
		public int Interval { get; set; }

		/// <summary>
		/// 5：执行中 6：执行成功 7：执行失败
		/// </summary>
		[DataMember]		
		public int Status { get; set; }
    }
}
