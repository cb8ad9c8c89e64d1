/*
 * Carries the identifiers and labels for a seat lookup as a data contract. Unlike most condition
 * types here, it has no base class.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// 检索条件设备查询包厢
    /// </summary>
    [DataContract]
    public class QuerySeatModel
    {
        [DataMember]
        public int SeatId { get; set; }

        [DataMember]
        public int OrderId { get; set; }

        [DataMember]
        public string SeatNo { get; set; }

        [DataMember]
        public string RoomName { get; set; }
    }
}
