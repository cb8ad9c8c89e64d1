/*
 * Filter contract on PageCondDto for a goods item's picture and detail URLs. GoodsId and Active
 * are ints that read 0 when not sent.
 */
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// 检索条件
    /// </summary>
    [DataContract]
    public class UrlsCondDto : PageCondDto
    {
        #region 属性
	    [DataMember]
	     public int Id { get; set; }

	    [DataMember]
	     public int GoodsId { get; set; }

	    [DataMember]
	     public string PicUrl { get; set; }

	    [DataMember]
	     public string DetailUrl { get; set; }

	    [DataMember]
	     public int Active { get; set; }

	        #endregion
    }
}
