/*
 * Filter contract on PageCondDto for goods attached to a reservation, holding price, quantity,
 * flags and retail figures.
 */
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// 检索条件
    /// </summary>
    [DataContract]
    public class ReserveProductCondDto : PageCondDto
    {
        #region 属性
	    [DataMember]
	     public int Id { get; set; }

	    [DataMember]
	     public int ReservationId { get; set; }

	    [DataMember]
	     public int GoodsId { get; set; }

	    /// <summary>
	    /// Price and Number sit beside RetailPrice and RetailNumber as a separate pair, and all
	    /// four default to 0 when not sent.
	    /// </summary>
	    [DataMember]
	     public decimal Price { get; set; }

	    [DataMember]
	     public int Number { get; set; }

	    [DataMember]
	     public string Mark { get; set; }

	    [DataMember]
	     public int KindsId { get; set; }

	    [DataMember]
	     public int EventId { get; set; }

	    [DataMember]
	     public int OrderId { get; set; }

	    /// <summary>
	    /// IsHuacai, IsGive and IsDelete are sbyte flags, not bools.
	    /// </summary>
	    [DataMember]
	     public sbyte IsHuacai { get; set; }

	    [DataMember]
	     public sbyte IsGive { get; set; }

	    [DataMember]
	     public sbyte IsDelete { get; set; }

	    [DataMember]
	     public int RetailNumber { get; set; }

	    [DataMember]
	     public decimal RetailPrice { get; set; }

	        #endregion
    }
}
