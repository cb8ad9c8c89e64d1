/*
 * Seat-order contract on PageCondDto with the same members as SeatOrderCondDto, except that
 * OrderId, Id, SeatId and Persons are strings here rather than ints.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// 检索条件
    /// </summary>
    [DataContract]
    public class SeatOrderBackCondDto : PageCondDto
    {
        #region 属性
        [DataMember]
        public int ClientId { get; set; }
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string SeatId { get; set; }
        [DataMember]
        public string Persons { get; set; }
        /// <summary>
        /// Earnest stays decimal and ClientId stays int, matching SeatOrderCondDto.
        /// </summary>
        [DataMember]
        public decimal Earnest { get; set; }
        [DataMember]
        public string CancelReason { get; set; }

        #endregion
    }
}
