/*
 * Plain recharge activity record with id, name, type and DateTime start and end, carrying no
 * serialization attributes.
 */
using System;

namespace LorveZo.SqlServiceHelper.Model
{
    public class RechargeActivity
    {
        public int Id { get; set; }

        public string Name { get; set; }         

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }       

        public string ActivityType { get; set; }  
    
    }
}
