/*
 * Data contract that links a restaurant id to a third-party restaurant id and its consumer key and
 * secret. Every member is serialized, the secret included. UpdateTime is a string rather than a
 * DateTime.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class TakeoutThirdPartSettingsDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Restaurant_id { get; set; }

        [DataMember]
        public string Tp_restaurant_id { get; set; }

        [DataMember]
        public string Consumer_key { get; set; }

        [DataMember]
        public string Consumer_secret { get; set; }

        [DataMember]
        public string UpdateTime { get; set; }
    }
}
