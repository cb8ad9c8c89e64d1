/*
 * Describes one table offered when combining tables, listed in RespondCombineDeskInitSeatDTO.Seat.
 * Its number, status code, capacity and diner count come from the payload.
 */
using System.Runtime.Serialization;








namespace LorveZo.DataTransportObject.Hall
{
    [DataContract]
    public class CombineSeatDTO
    {
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// 桌号
        /// </summary>
        [DataMember(Name = "no")]
        public string No { get; set; }

        /// <summary>
        /// 池位状态，0=>无，1=>开台,2=>点单，3=>买单
        /// </summary>
        [DataMember(Name = "active")]
        public string Active { get; set; }

        /// <summary>
        /// 桌台最大容纳人数
        /// </summary>
        [DataMember(Name = "maximum")]
        public string Maximum { get; set; }

        /// <summary>
        /// 用餐人数
        /// </summary>
        [DataMember(Name = "persons")]
        public object CurrentNumber { get; set; }
        
        /// <summary>
        /// IgnoreDataMember keeps this selection flag on the client, so it is never read from or
        /// written to the payload.
        /// </summary>
        [IgnoreDataMember]
        public bool IsDeskChecked { get; set; }
    }
}
