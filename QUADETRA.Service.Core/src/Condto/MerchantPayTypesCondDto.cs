/*
 * Data-contract filter for merchant payment types, derived from PageCondDto, with owner id, name,
 * active and deletion flags and a recharge permission flag.
 */
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class MerchantPayTypesCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int UserId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Active { get; set; }

        [DataMember]
        public sbyte IsDel { get; set; }

        [DataMember]
        public int AllowRecharge { get; set; }
    }
}
