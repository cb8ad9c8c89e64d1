/*
 * Filter contract on PageCondDto that pairs a CRoomTypeId and a ServiceType string with a decimal
 * Value. Unsent numbers read as 0, and an unsent ServiceType reads as null.
 */
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// 检索条件
    /// </summary>
    [DataContract]
    public class RoomServicePricesCondDto : PageCondDto
    {
        #region 属性
	    [DataMember]
	     public int Id { get; set; }

	    [DataMember]
	     public int CRoomTypeId { get; set; }

	    [DataMember]
	     public string ServiceType { get; set; }

	    [DataMember]
	     public decimal Value { get; set; }

	        #endregion
    }
}
