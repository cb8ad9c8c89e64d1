/*
 * Holds one takeaway category entry, an integer id with its name, as listed in
 * RespondTakeAwayGetOrderInfoDTO.Category.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall.TakeAway
{
    [DataContract]
    public class TakeAwayCategoryDTO
    {
        /// <summary>
        /// ID
        /// </summary>
        [DataMember(Name="id")]
        public int Id { get; set; }
        /// <summary>
        /// NAME
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }
    }
}
