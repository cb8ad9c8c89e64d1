/*
 * User and device filter contract on PageCondDto whose members are all strings: device and domain,
 * login credentials, client Version and Kernal, and master and intranet IPs.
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
    public class UserCondDto : PageCondDto
    {
        #region 属性
	    /// <summary>
	    /// Every member is null when not sent, since none has a value type.
	    /// </summary>
	    [DataMember]
	     public string DeviceId { get; set; }

	    [DataMember]
	     public string Domain { get; set; }

	    [DataMember]
	     public string UserName { get; set; }

	    [DataMember]
	     public string Password { get; set; }

	    [DataMember]
	     public string Version { get; set; }

	    [DataMember]
	     public string Kernal { get; set; }

	    [DataMember]
	     public string MasterIp { get; set; }

	    [DataMember]
	     public string IntranetIp { get; set; }

	        #endregion
    }
}
