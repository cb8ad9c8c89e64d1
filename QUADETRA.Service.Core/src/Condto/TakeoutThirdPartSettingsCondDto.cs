/*
 * Filter contract on PageCondDto that ties a local int RestaurantId to a TpRestaurantId string and
 * to consumer key and secret strings.
 */
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// 检索条件
    /// </summary>
    [DataContract]
    public class TakeoutThirdPartSettingsCondDto : PageCondDto
    {
        #region 属性
	    [DataMember]
	     public int Id { get; set; }

	    [DataMember]
	     public int RestaurantId { get; set; }

	    [DataMember]
	     public string TpRestaurantId { get; set; }

	    [DataMember]
	     public string ConsumerKey { get; set; }

	    [DataMember]
	     public string ConsumerSecret { get; set; }

	    /// <summary>
	    /// UpdateTime is a string, not a DateTime.
	    /// </summary>
	    [DataMember]
	     public string UpdateTime { get; set; }

	        #endregion
    }
}
