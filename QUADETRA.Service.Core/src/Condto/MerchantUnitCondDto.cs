/*
 * Data-contract filter for merchant units, derived from PageCondDto, matching by id, merchant id
 * or name.
 */
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class MerchantUnitCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int MerchantId { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}
