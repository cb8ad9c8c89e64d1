/*
 * Holds a recharge activity as three nested levels: the activity itself, one recharge_discount
 * object under it, and a list of plan entries inside that. Every value, times and rates included,
 * is a string, so callers must parse it before comparing or calculating.
 */
using System.Collections.Generic;

namespace LorveZo.Service.Core.CloudServiceDto
{
    public class ActivityRechargeCSDto
    {
        public string id { get; set; }
        public string name { get; set; }
        public string active_type { get; set; }
        public string start_time { get; set; }
        public string end_time { get; set; }
        public Rechargediscount recharge_discount { get; set; }
    }
    /// <summary>
    /// Rechargediscount
    /// </summary>
    public class Rechargediscount
    {
        public string id { get; set; }
        public List<PlanItem> plan { get; set; }
    }

    /// <summary>
    /// PlanItem
    /// </summary>
    public class PlanItem
    {
        public string id { get; set; }
        public string recharge_multiple { get; set; }
        public string discount_rate { get; set; }
        public string name { get; set; }
    }
}
