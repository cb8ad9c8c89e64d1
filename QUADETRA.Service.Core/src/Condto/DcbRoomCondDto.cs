/*
 * Data contract deriving from PageCondDto that holds an id and a DcbId; both are ints, so an
 * omitted value arrives as 0.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class DcbRoomCondDto : PageCondDto
    {
        /// <summary>
        /// id
        /// </summary>
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// 餐厅ID
        /// </summary>
        [DataMember]
        public int DcbId { get; set; }

    }
}
