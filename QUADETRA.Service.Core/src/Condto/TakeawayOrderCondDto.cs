/*
 * Takeaway-order filter contract on PageCondDto covering identifiers, contact and delivery
 * details, timing, money, payment, printing and origin, plus three members for a third-party
 * platform order. UserId and MemberId are ints here but strings in TakeawayOrderBackCondDto, so
 * values moving between the two types need conversion.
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
    public class TakeawayOrderCondDto : PageCondDto
    {
        #region 属性
	    [DataMember]
	     public int Id { get; set; }

	    [DataMember]
	     public int IdServer { get; set; }

	    [DataMember]
	     public int UserId { get; set; }

	    [DataMember]
	     public int OrderId { get; set; }

	    [DataMember]
	     public int MemberId { get; set; }

	    [DataMember]
	     public string ContectName { get; set; }

	    [DataMember]
	     public string ContectPhone { get; set; }

	    /// <summary>
	    /// Ontime and Created default to DateTime.MinValue when not sent.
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
	    /// Earnest, TakeawayPrice and ThirdpartPrice are decimal and read 0 when omitted, the same
	    /// as an explicit zero.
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

	    [DataMember]
	     public int PrintTimes { get; set; }

	    [DataMember]
	     public int ActiveArr { get; set; }

	    [DataMember]
	     public string PayType { get; set; }

	    [DataMember]
	     public int AtOnce { get; set; }

        /// <summary>
        /// ThirdpartId is a string, unlike the int Id and IdServer above.
        /// </summary>
        [DataMember]
        public string ThirdpartId { get; set; }

        /// <summary>
        /// 第三方平台订单号
        /// </summary>
        [DataMember]
        public string ThirdpartSerial { get; set; }

        /// <summary>
        /// 第三方平台抽佣金额
        /// </summary>
        [DataMember]
        public decimal ThirdpartPrice { get; set; }
	        #endregion
    }
}
