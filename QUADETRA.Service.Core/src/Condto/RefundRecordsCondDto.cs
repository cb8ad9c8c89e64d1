/*
 * Holds refund-record filter values in a data contract that extends PageCondDto, so these members
 * travel alongside whatever the base declares. Every member is marked DataMember without an
 * explicit name, so the property name is the serialized name, and renaming a property changes the
 * contract.
 */
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// 检索条件
    /// </summary>
    [DataContract]
    public class RefundRecordsCondDto : PageCondDto
    {
        #region 属性
	    [DataMember]
	     public int Id { get; set; }
     
	    [DataMember]
	     public int UserId { get; set; }

	    [DataMember]
	     public string Platform { get; set; }

	    [DataMember]
	     public int PlatformId { get; set; }

	    [DataMember]
	     public string PaymentType { get; set; }

	    /// <summary>
	    /// Money and RefundProportion are decimal, so each defaults to 0, and an unset value cannot
	    /// be told apart from an explicit zero.
	    /// </summary>
	    [DataMember]
	     public decimal Money { get; set; }

	    [DataMember]
	     public int CancelPersonId { get; set; }

	    [DataMember]
	     public int RefundPersonId { get; set; }

	    [DataMember]
	     public int Active { get; set; }

	    [DataMember]
	     public string AccountNumber { get; set; }

	    [DataMember]
	     public string AccountName { get; set; }

	    [DataMember]
	     public string AccountMobile { get; set; }

	    [DataMember]
	     public string AccountMark { get; set; }

	    [DataMember]
	     public string RefundReason { get; set; }

	    [DataMember]
	     public string ProcessingType { get; set; }

	    [DataMember]
	     public decimal RefundProportion { get; set; }

	    [DataMember]
	     public string OperationType { get; set; }

	    [DataMember]
	     public string OrderType { get; set; }

	    /// <summary>
	    /// Created and Updated are plain ints here, not DateTime.
	    /// </summary>
	    [DataMember]
	     public int Created { get; set; }

	    [DataMember]
	     public int Updated { get; set; }

	        #endregion
    }
}
