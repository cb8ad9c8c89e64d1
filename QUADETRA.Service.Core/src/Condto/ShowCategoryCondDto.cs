/*
 * Display-category filter contract on PageCondDto with an ordering number, a display flag and
 * owning identifiers. Every member except Name is a number.
 */
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// 检索条件
    /// </summary>
    [DataContract]
    public class ShowCategoryCondDto : PageCondDto
    {
        #region 属性
	    [DataMember]
	     public int Id { get; set; }

	    [DataMember]
	     public string Name { get; set; }

	    [DataMember]
	     public int Sort { get; set; }

	    /// <summary>
	    /// DisplayFlg is an sbyte, while UseSystem below is an int.
	    /// </summary>
	    [DataMember]
	     public sbyte DisplayFlg { get; set; }

	    [DataMember]
	     public int StaffId { get; set; }

	    [DataMember]
	     public int CateId { get; set; }

	    [DataMember]
	     public int UseSystem { get; set; }

	        #endregion
    }
}
