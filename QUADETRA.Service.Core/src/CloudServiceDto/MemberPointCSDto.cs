/*
 * Groups point settings in three parts: point_set is a list of CPointSettingJson wrappers around
 * Pointset, level_point is a list of CMemberLevelPointJson wrappers around MemberLevelPoint, and
 * point_cash is a single Pointcash object with no wrapper. Rates, gain types and ids are strings
 * throughout.
 */
using System.Collections.Generic;

namespace LorveZo.Service.Core.CloudServiceDto
{
    /// <summary>
    /// Pointset
    /// </summary>
    public class Pointset
    {
        public string id { get; set; }
        public string user_id { get; set; }
        public string enabled { get; set; }
        public string base_level { get; set; }
        public string gain_type { get; set; }
        public string rate { get; set; }
    }

    /// <summary>
    /// CPointSettingJson
    /// </summary>
    public class CPointSettingJson
    {
        public Pointset CPointSetting { get; set; }
    }

    /// <summary>
    /// MemberLevelPoint
    /// </summary>
    public class MemberLevelPoint
    {
        public string id { get; set; }
        public string level_id { get; set; }
        public string rate { get; set; }
        public string gain_type { get; set; }
    }

    /// <summary>
    /// CMemberLevelPointJson
    /// </summary>
    public class CMemberLevelPointJson
    {
        public MemberLevelPoint CMemberLevelPoint { get; set; }
    }

    /// <summary>
    /// Pointcash
    /// </summary>
    public class Pointcash
    {
        public string id { get; set; }
        public string on_off { get; set; }
        public string user_id { get; set; }
        public string point_cost { get; set; }
        public string order_min_amount { get; set; }
        public string order_max_pre { get; set; }
    }

    /// <summary>
    /// MemberPointCSDto
    /// </summary>
    public class MemberPointCSDto
    {
        public List<CPointSettingJson> point_set { get; set; }
        public List<CMemberLevelPointJson> level_point { get; set; }
        /// <summary>
        /// Unlike the two lists, point_cash is one object, so a reader checks it for null rather
        /// than for an empty list; its on_off, point_cost and order limits are all strings.
        /// </summary>
        public Pointcash point_cash { get; set; }
    }

  
}
