/*
 * Holds query criteria for recharge payment records as a data contract. The member is identified
 * by an int id and a string sid, alongside the cashier, platform and Vcode.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
	[DataContract]
	public class PaymentAliwxRechargeCondDto  : PageCondDto
	{			
				
		[DataMember]
		public int Id
		{ get; set; }			
				
		[DataMember]
		public int MemberId
		{ get; set; }			
				
				
		[DataMember]
		public string MemberSid
		{ get; set; }			
				
				
		/// <summary>
		/// ExceptionTime and ReplaceTime are strings, not DateTime values, so their format is
		/// whatever the caller supplies.
		/// </summary>
		[DataMember]
		public string ExceptionTime
		{ get; set; }			
				
		[DataMember]
		public decimal RechargeAmount
		{ get; set; }			
				
		[DataMember]
		public int CashierId
		{ get; set; }			
				
				
		[DataMember]
		public string Vcode
		{ get; set; }			
				
		[DataMember]
		public int ChargeOk
		{ get; set; }			
				
		[DataMember]
		public int IsReplaceCharge
		{ get; set; }			
				
				
		[DataMember]
		public string ReplaceType
		{ get; set; }			
				
				
		[DataMember]
		public string ReplaceTime
		{ get; set; }			
				
		[DataMember]
		public int PlatformId
		{ get; set; }
	}
}
