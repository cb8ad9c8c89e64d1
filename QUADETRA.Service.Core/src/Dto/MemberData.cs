/*
 * Wraps one member, holding an id and level expiry as plain strings, under CMember.
 */
namespace LorveZo.Service.Core.Dto
{
    public class MemberData
    {
        public MemberInfo CMember { get; set; }
    }
    public class MemberInfo
    {
        public string id { get; set; }
        public string Member_level_expired { get; set; }
    }
}
