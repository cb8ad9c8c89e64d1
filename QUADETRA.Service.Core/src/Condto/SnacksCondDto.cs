/*
 * Snack filter contract on PageCondDto with server and order identifiers, a creation time, a
 * payment flag, a serial pair, an origin and the seat.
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
    public class SnacksCondDto : PageCondDto
    {
        #region 属性
	    [DataMember]
	     public int Id { get; set; }

	    [DataMember]
	     public int ServerId { get; set; }

	    [DataMember]
	     public int OrderId { get; set; }

	    [DataMember]
	     public DateTime Created { get; set; }

	    [DataMember]
	     public string Mark { get; set; }

	    [DataMember]
	     public sbyte IsPay { get; set; }

	    [DataMember]
	     public int Serial { get; set; }

	    [DataMember]
	     public string SerialCode { get; set; }

	    [DataMember]
	     public string From { get; set; }

	    /// <summary>
	    /// SeatId is the one member this type adds over SnacksBackCondDto, and it reads 0 when not
	    /// sent.
	    /// </summary>
	    [DataMember]
	     public int SeatId { get; set; }

	        #endregion
    }
}
