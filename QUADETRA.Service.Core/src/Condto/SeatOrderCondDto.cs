/*
 * Seat-order contract on PageCondDto with all identifiers and Persons as ints, Earnest as decimal
 * and CancelReason as text. Unsent numbers read as 0.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// 检索条件
    /// </summary>
    [DataContract]
    public class SeatOrderCondDto : PageCondDto
    {
        #region 属性
        [DataMember]
        public int ClientId { get; set; }
        [DataMember]
        public int OrderId { get; set; }
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int SeatId { get; set; }
        /// <summary>
        /// Persons is an int here but a string in SeatOrderBackCondDto.
        /// </summary>
        [DataMember]
        public int Persons { get; set; }
        [DataMember]
        public decimal Earnest { get; set; }
        [DataMember]
        public string CancelReason { get; set; }

        #endregion
    }
}
