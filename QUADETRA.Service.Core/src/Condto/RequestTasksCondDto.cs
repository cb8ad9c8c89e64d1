/*
 * Request-task filter contract on PageCondDto. TaskId is a string, separate from the int Id, and
 * IsDone is an sbyte flag rather than a bool.
 */
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// 检索条件
    /// </summary>
    [DataContract]
    public class RequestTasksCondDto : PageCondDto
    {
        #region 属性
	    [DataMember]
	     public int Id { get; set; }

	    [DataMember]
	     public string TaskId { get; set; }

	    [DataMember]
	     public sbyte IsDone { get; set; }

	        #endregion
    }
}
