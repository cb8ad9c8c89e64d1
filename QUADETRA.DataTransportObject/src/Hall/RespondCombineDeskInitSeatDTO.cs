/*
 * Wraps the tables offered when combining tables, one CombineSeatDTO each under the seat key.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;








namespace LorveZo.DataTransportObject.Hall
{
    /// <summary>
    /// 并台选择桌台初始化接口
    /// </summary>
    [DataContract]
    public class RespondCombineDeskInitSeatDTO
    {
        /// <summary>
        /// A reply built in code starts with an empty list, so seats can be added without a null
        /// check.
        /// </summary>
        public RespondCombineDeskInitSeatDTO()
        {
            Seat = new List<CombineSeatDTO>();
        }

        /// <summary>
        /// 桌位
        /// </summary>
        [DataMember(Name = "seat")]
        public List<CombineSeatDTO> Seat { get; set; }
    }
}
