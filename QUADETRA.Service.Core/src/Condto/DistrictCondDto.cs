/*
 * Data contract deriving from PageCondDto that holds a name and the CityId it belongs to.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class DistrictCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// Name is a string and is null when not supplied.
        /// </summary>
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// 市ID
        /// </summary>
        [DataMember]
        public int CityId { get; set; }

    }
}
