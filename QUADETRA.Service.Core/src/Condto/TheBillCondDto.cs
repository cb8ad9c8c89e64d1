/*
 * Bill filter contract on PageCondDto holding the order, the billing contact, member details and
 * server-side identifiers.
 */
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// 检索条件
    /// </summary>
    [DataContract]
    public class TheBillCondDto : PageCondDto
    {
        #region 属性
	    [DataMember]
	     public int Id { get; set; }

	    [DataMember]
	     public int OrderId { get; set; }

	    [DataMember]
	     public string BillName { get; set; }

	    [DataMember]
	     public string BillMobile { get; set; }

	    [DataMember]
	     public string BillRemark { get; set; }

	    [DataMember]
	     public int MemberId { get; set; }

	    [DataMember]
	     public int MemberLevel { get; set; }

	    /// <summary>
	    /// ServerId and ServerOrderId are ints kept separate from Id and OrderId, and IsSyn is an
	    /// sbyte flag. All ints here read 0 when unsent.
	    /// </summary>
	    [DataMember]
	     public int ServerId { get; set; }

	    [DataMember]
	     public sbyte IsSyn { get; set; }

	    [DataMember]
	     public int ServerOrderId { get; set; }

	        #endregion
    }
}
