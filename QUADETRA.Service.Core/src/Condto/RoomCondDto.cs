/*
 * Room filter contract on PageCondDto. Apart from Id, every member is a string, so UserId, Minimum
 * and IsBilling arrive as text and are null when omitted.
 */
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// 检索条件
    /// </summary>
    [DataContract]
    public class RoomCondDto : PageCondDto
    {
        #region 属性
	    [DataMember]
	     public int Id { get; set; }

	    [DataMember]
	     public string Name { get; set; }

	    [DataMember]
	     public string UserId { get; set; }

	    [DataMember]
	     public string Minimum { get; set; }

	    [DataMember]
	     public string IsBilling { get; set; }

	        #endregion
    }
}
