/*
 * Settings filter contract on PageCondDto holding a Name and Value pair. Both are strings and are
 * null when not sent.
 */
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// 检索条件
    /// </summary>
    [DataContract]
    public class SettingsCondDto : PageCondDto
    {
        #region 属性
	    [DataMember]
	     public string Name { get; set; }

	    [DataMember]
	     public string Value { get; set; }

	        #endregion
    }
}
