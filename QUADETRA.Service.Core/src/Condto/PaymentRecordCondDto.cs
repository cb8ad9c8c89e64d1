/*
 * Holds query criteria for payment records as a data contract, including the raw Request, Response
 * and Payment strings and an int QueryTimes counter.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
	[DataContract]
	public class PaymentRecordCondDto  : PageCondDto
	{			
				
		[DataMember]
		public int Id
		{ get; set; }			
				
		[DataMember]
		public int CashierId
		{ get; set; }			
				
		[DataMember]
		public string DeviceSid
		{ get; set; }			
				
		[DataMember]
		public string Platform
		{ get; set; }			
				
		[DataMember]
		public int PlatformId
		{ get; set; }			
				
				
		[DataMember]
		public string Vcode
		{ get; set; }			
				
		[DataMember]
		public string Status
		{ get; set; }			
				
		/// <summary>
		/// TotalFee is a string rather than a decimal, so it must be parsed before any numeric
		/// comparison.
		/// </summary>
		[DataMember]
		public string TotalFee
		{ get; set; }			
				
				
		/// <summary>
		/// Created and Updated are int values, not DateTime values.
		/// </summary>
		[DataMember]
		public int Created
		{ get; set; }			
				
				
		[DataMember]
		public int Updated
		{ get; set; }			
				
				
		[DataMember]
		public string Request
		{ get; set; }			
				
				
		[DataMember]
		public string Response
		{ get; set; }			
				
				
		[DataMember]
		public string Payment
		{ get; set; }			
				
		[DataMember]
		public int QueryTimes
		{ get; set; }
	}
}
