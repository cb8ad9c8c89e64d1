/*
 * Seat filter contract on PageCondDto with only two members, Active and C_room_type_id. Both are
 * ints that read 0 when not sent.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// 检索条件
    /// </summary>
    [DataContract]
    public class SeatCondDto : PageCondDto
    {
        #region 属性
	    [DataMember]
	     public int Active { get; set; }
	    
        [DataMember]
	     public int C_room_type_id { get; set; }

        #endregion
    }
}
