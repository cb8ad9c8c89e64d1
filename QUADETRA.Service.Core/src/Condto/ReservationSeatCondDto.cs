/*
 * Filter contract on PageCondDto that links a reservation, a seat and an order by int identifiers.
 * Each identifier defaults to 0 when not sent.
 */
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// 检索条件
    /// </summary>
    [DataContract]
    public class ReservationSeatCondDto : PageCondDto
    {
        #region 属性
	    [DataMember]
	     public int Id { get; set; }

	    [DataMember]
	     public int ReservationId { get; set; }

	    [DataMember]
	     public int SeatId { get; set; }

	    [DataMember]
	     public int OrderId { get; set; }

	        #endregion
    }
}
