/*
 * Takeaway-order filter contract on PageCondDto covering identifiers, contact and delivery
 * details, timing, money, payment, printing and origin. It mirrors TakeawayOrderCondDto, but
 * UserId and MemberId are strings here and the three Thirdpart members are absent.
 */
using System;
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// 检索条件
    /// </summary>
    [DataContract]
    public class TakeawayOrderBackCondDto : PageCondDto
    {
        #region 属性
	    [DataMember]
	     public int Id { get; set; }

	    [DataMember]
	     public int IdServer { get; set; }

	    [DataMember]
	     public string UserId { get; set; }

	    [DataMember]
	     public int OrderId { get; set; }

	    [DataMember]
	     public string MemberId { get; set; }

	    [DataMember]
	     public string ContectName { get; set; }

	    [DataMember]
	     public string ContectPhone { get; set; }

	    /// <summary>
	    /// Ontime and Created are DateTime and default to DateTime.MinValue when omitted.
	    /// </summary>
	    [DataMember]
	     public DateTime Ontime { get; set; }

	    [DataMember]
	     public string Address { get; set; }

	    [DataMember]
	     public string Mark { get; set; }

	    [DataMember]
	     public DateTime Created { get; set; }

	    /// <summary>
	    /// Earnest and TakeawayPrice are decimal, and IsPay is an sbyte.
	    /// </summary>
	    [DataMember]
	     public decimal Earnest { get; set; }

	    [DataMember]
	     public sbyte IsPay { get; set; }

	    [DataMember]
	     public string CancelReason { get; set; }

	    [DataMember]
	     public string ComeFrom { get; set; }

	    [DataMember]
	     public decimal TakeawayPrice { get; set; }

	    /// <summary>
	    /// PrintTimes, ActiveArr and AtOnce are ints that read 0 when not sent.
	    /// </summary>
	    [DataMember]
	     public int PrintTimes { get; set; }

	    [DataMember]
	     public int ActiveArr { get; set; }

	    [DataMember]
	     public string PayType { get; set; }

	    [DataMember]
	     public int AtOnce { get; set; }

	        #endregion
    }
}
