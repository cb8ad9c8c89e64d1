/*
 * Data contract deriving from PageCondDto that links a combine id to a seat id.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class CombineSeatCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int CombineId { get; set; }
        /// <summary>
        /// SeatId is a string while CombineId is an int, so seat ids are not limited to numbers.
        /// </summary>
        [DataMember]
        public string SeatId { get; set; }

    }
}
