/*
 * Data contract deriving from PageCondDto that links an activity id and a discount id with a
 * decimal multiple, a decimal rate and a name.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class ActivityRechargeCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int ActivityId { get; set; }
        /// <summary>
        /// 优惠ID
        /// </summary>
        [DataMember]
        public int DiscountId { get; set; }
        /// <summary>
        /// Multiple and Rate are decimal, so values such as 1.5 or 0.05 keep their exact digits
        /// instead of being rounded as binary floating point.
        /// </summary>
        [DataMember]
        public decimal Multiple { get; set; }
        [DataMember]
        public decimal Rate { get; set; }
        /// <summary>
        /// 优惠名称
        /// </summary>
        [DataMember]
        public string Name { get; set; }

    }
}
