/*
 * Holds a list of member levels, each entry a CMemberLevelIdJson wrapper whose CMemberLevelId
 * property carries the level fields. rebate, point_rate, is_default and sort are all strings, so
 * ordering by sort or testing is_default needs parsing first; compared as text, "10" sorts before
 * "9".
 */
using System.Collections.Generic;

namespace LorveZo.Service.Core.CloudServiceDto
{
    /// <summary>
    /// MemberLevelId
    /// </summary>
    public class MemberLevelId
    {
        public string id { get; set; }
        public string user_id { get; set; }
        public string level { get; set; }
        public string name { get; set; }
        public string rebate { get; set; }
        public string point_rate { get; set; }
        public string is_default { get; set; }
        public string tongyi { get; set; }
        public string sort { get; set; }
        public string prev_open_card_default { get; set; }
        public string create_from_user_id { get; set; }
    }

    /// <summary>
    /// MemberLevelId
    /// </summary>
    public class CMemberLevelIdJson
    {
        public MemberLevelId CMemberLevelId { get; set; }
    }
    /// <summary>
    /// MemberLevelCSDto
    /// </summary>
    public class MemberLevelCSDto
    {
        public List<CMemberLevelIdJson> list { get; set; }
    }
}
