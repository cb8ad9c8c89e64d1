/*
 * Holds the point-to-cash rule read from a DataContract response: an on/off switch, the point
 * cost, a minimum order amount and an order percentage cap, plus id and user id.
 */
using System;
using System.Runtime.Serialization;
namespace LorveZo.SqlServiceHelper.Model
{
    /// <summary>
    /// Only members marked DataMember take part in DataContract serialization. A key missing from
    /// the response leaves numeric fields at 0 and OnOff false.
    /// </summary>
    [DataContract]
    public class PointCashRuleModel
    {
        [DataMember(Name = "id")]
        public int Id { get; set; }

        /// <summary>
        /// 方式{TRUE=开启,FALSE=关闭}
        /// </summary>
        [DataMember(Name = "on_off")]
        public bool OnOff { get; set; }
        
        [DataMember(Name = "user_id")]
        public int UserId { get; set; }
        
        /// <summary>
        /// 每多少积分
        /// </summary>
        [DataMember(Name = "point_cost")]
        public Decimal PointCost { get; set; }
        
        /// <summary>
        /// 订单金额超过
        /// </summary>
        [DataMember(Name = "order_min_amount")]
        public double OrderMinAmount { get; set; }
        
        /// <summary>
        /// 积分置换订单比例
        /// </summary>
        [DataMember(Name = "order_max_pre")]
        public int OrderMaxPre { get; set; }
    }
}
