/*
 * Holds two coupon shapes read from the service: a rule-based coupon with a validity window, and a
 * cash coupon with a sell price and a count. Every field, times and amounts included, stays an
 * unparsed string, so any date or money arithmetic must parse it first.
 */
using System.Runtime.Serialization;








namespace LorveZo.DataTransportObject.Hall
{
    [DataContract]
    public class CouponDTO
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "rule")]
        public string Rule { get; set; }

        [DataMember(Name = "start_time")]
        public string StartTime { get; set; }

        [DataMember(Name = "end_time")]
        public string EndTime { get; set; }
    }

    [DataContract]
    public class CashCouponDTO
    {
        [DataMember(Name = "id")]
        public string Id { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "sell_price")]
        public string SellPrice { get; set; }

        [DataMember(Name = "number")]
        public string Number { get; set; }
    }
}
