/*
 * Data-contract filter for merchant events, derived from PageCondDto, with id, user, type, status,
 * deletion flag, name and explanation.
 */
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class MerchantEventsCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int UserId { get; set; }

        /// <summary>
        /// Start and End are ints here, unlike the DateTime Start and End of the cash-coupon
        /// filter, so values cannot be copied between the two directly.
        /// </summary>
        [DataMember]
        public int Start { get; set; }

        [DataMember]
        public int End { get; set; }

        [DataMember]
        public int TypeId { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public sbyte IsDel { get; set; }

        [DataMember]
        public int Created { get; set; }

        [DataMember]
        public int Updated { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Explanation { get; set; }
    }
}
