/*
 * Data contract that links an activity id and a discount id to a named recharge rule with a
 * decimal Multiple and Rate.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// c_activity_recharge表
    /// </summary> 
    [DataContract]
    public class ActivityRechargeDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Activity_id { get; set; }

        [DataMember]
        public int Discount_id { get; set; }

        /// <summary>
        /// Multiple and Rate are decimal, which keeps their values exact and free of binary
        /// floating-point rounding.
        /// </summary>
        [DataMember]
        public decimal Multiple { get; set; }

        [DataMember]
        public decimal Rate { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}
