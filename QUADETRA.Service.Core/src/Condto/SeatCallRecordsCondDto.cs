/*
 * Seat-call record filter contract on PageCondDto. It holds who acted (Role, StaffId, StaffName),
 * what was done (Action, Content), the SeatId, a done flag and the origin.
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
    public class SeatCallRecordsCondDto : PageCondDto
    {
        #region 属性
	    [DataMember]
	     public int Id { get; set; }

	    [DataMember]
	     public string Role { get; set; }

	    [DataMember]
	     public int StaffId { get; set; }

	    [DataMember]
	     public string StaffName { get; set; }

	    [DataMember]
	     public string Action { get; set; }

	    [DataMember]
	     public string Content { get; set; }

	    [DataMember]
	     public int SeatId { get; set; }

	    [DataMember]
	     public sbyte IsDone { get; set; }

	    [DataMember]
	     public string From { get; set; }

	    /// <summary>
	    /// Created and Updated are int values, not DateTime, so callers pass them as numbers.
	    /// </summary>
	    [DataMember]
	     public int Created { get; set; }

	    [DataMember]
	     public int Updated { get; set; }

	        #endregion
    }
}
