/*
 * Filter contract on PageCondDto holding a DeviceSid, a Data string and a DateTime Created, with
 * the System import supplying DateTime. Created is DateTime.MinValue when not sent.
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
    public class TmpSnackCondDto : PageCondDto
    {
        #region 属性
	    [DataMember]
	     public int Id { get; set; }

	    [DataMember]
	     public string DeviceSid { get; set; }

	    [DataMember]
	     public string Data { get; set; }

	    [DataMember]
	     public DateTime Created { get; set; }

	        #endregion
    }
}
