/*
 * Reservation filter contract derived from PageCondDto, carrying the reservation's identity,
 * contact, timing, payment, cancellation and staff fields. The System import supplies the DateTime
 * members. Every value-type member starts at its default when not sent, so a 0 or
 * DateTime.MinValue cannot be told apart from an omitted filter.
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
    public class ReservationCondDto : PageCondDto
    {
        #region 属性
	    [DataMember]
	     public int Id { get; set; }

	    [DataMember]
	     public int ServerId { get; set; }

	    [DataMember]
	     public string Name { get; set; }

	    [DataMember]
	     public string Mobile { get; set; }

	    /// <summary>
	    /// Ontime, Created and CancelTime are DateTime, while Expired and PreLockTime are ints, so
	    /// time-like values come in two forms within this contract.
	    /// </summary>
	    [DataMember]
	     public DateTime Ontime { get; set; }

	    [DataMember]
	     public DateTime Created { get; set; }

	    [DataMember]
	     public int Expired { get; set; }

	    /// <summary>
	    /// Earnest is a string here, whereas RefundMoney below is decimal.
	    /// </summary>
	    [DataMember]
	     public string Earnest { get; set; }

	    [DataMember]
	     public int IsPay { get; set; }

	    [DataMember]
	     public int Active { get; set; }

	    [DataMember]
	     public string ErrorCode { get; set; }

	    [DataMember]
	     public int UserId { get; set; }

	    [DataMember]
	     public int Number { get; set; }

	    [DataMember]
	     public int PreLockTime { get; set; }

	    [DataMember]
	     public int SeatId { get; set; }

	    [DataMember]
	     public string From { get; set; }

	    [DataMember]
	     public int OrderId { get; set; }

	    [DataMember]
	     public string Mark { get; set; }

	    /// <summary>
	    /// IsSyn and IsPrint are sbyte flags rather than bools.
	    /// </summary>
	    [DataMember]
	     public sbyte IsSyn { get; set; }

	    [DataMember]
	     public string CancelReason { get; set; }

	    [DataMember]
	     public decimal RefundMoney { get; set; }

	    [DataMember]
	     public int Roomtype { get; set; }

	    [DataMember]
	     public sbyte IsPrint { get; set; }

	    [DataMember]
	     public string PayType { get; set; }

	    [DataMember]
	     public string Use { get; set; }

	    [DataMember]
	     public DateTime CancelTime { get; set; }

	    [DataMember]
	     public string Operator { get; set; }

	    [DataMember]
	     public int MemberId { get; set; }

	    [DataMember]
	     public int CashierId { get; set; }

	    [DataMember]
	     public int StaffId { get; set; }

	    /// <summary>
	    /// SeatName is text, carried alongside the int SeatId.
	    /// </summary>
	    [DataMember]
	     public string SeatName { get; set; }

	        #endregion
    }
}
