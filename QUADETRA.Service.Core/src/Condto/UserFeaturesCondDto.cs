/*
 * Filter contract on PageCondDto that links a user to a feature by FeatureId and Alias, with a
 * Data string and a FeaturesPid.
 */
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// 检索条件
    /// </summary>
    [DataContract]
    public class UserFeaturesCondDto : PageCondDto
    {
        #region 属性
	    /// <summary>
	    /// The int members Id, FeatureId, UserId and FeaturesPid all read 0 when omitted.
	    /// </summary>
	    [DataMember]
	     public int Id { get; set; }

	    [DataMember]
	     public int FeatureId { get; set; }

	    [DataMember]
	     public string Alias { get; set; }

	    [DataMember]
	     public int UserId { get; set; }

	    [DataMember]
	     public string Data { get; set; }

        /// <summary>
        /// 父级ID
        /// </summary>
        [DataMember]
        public int FeaturesPid { get; set; }
        	        #endregion
    }
}
