/*
 * Refund-setting filter contract derived from PageCondDto, with string type codes and a decimal
 * Value.
 */
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// 检索条件
    /// </summary>
    [DataContract]
    public class RefundSettingCondDto : PageCondDto
    {
        #region 属性
	    [DataMember]
	     public int Id { get; set; }

	    [DataMember]
	     public string OperationType { get; set; }

	    [DataMember]
	     public string OrderType { get; set; }

	    [DataMember]
	     public string ProcessingType { get; set; }

	    [DataMember]
	     public string RefundType { get; set; }

	    /// <summary>
	    /// Because Value is decimal, it reads 0 when the sender omits it, the same as an explicit
	    /// zero.
	    /// </summary>
	    [DataMember]
	     public decimal Value { get; set; }

	        #endregion
    }
}
