/*
 * UserJson wraps a UserCSDto together with the token, platform, module list and merchant details,
 * all as strings or string arrays. langJson reads one dotted key through a data contract member
 * name.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.CloudServiceDto
{
    /// <summary>
    /// User实体扩充类
    /// </summary>
    public class UserJson
    {
        public UserCSDto User { get; set; }
        public string token { get; set; }
        public string platform { get; set; }
        public string[] moudles { get; set; }
        public langJson lang { get; set; }
        public string support_tel { get; set; }
        public string cmerchant_name { get; set; }
        public string cmerchant_tel { get; set; }
        public string merchant_name { get; set; }
        public string industry_id { get; set; }
        public string domain { get; set; }
        public string logo { get; set; }
        public string shop { get; set; }
        public string is_merchant_free { get; set; }
        public string download { get; set; }
        public string unixtime { get; set; }
    }

    [DataContract]
    public class langJson
    {
        /// <summary>
        /// The data contract name maps the dotted serialized key seat.menu.title onto title,
        /// because a C# property name cannot contain dots.
        /// </summary>
        [DataMember(Name = "seat.menu.title")]
        public string title { get; set; }
    }
}
