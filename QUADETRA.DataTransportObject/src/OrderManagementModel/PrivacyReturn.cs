/*
 * Response pairing third-party order ids with contact phones, plus a next value.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.OrderManagementModel
{
    [DataContract]
    public class PrivacyReturn
    {
        [DataMember(Name = "list")]
        public PrivacyNumber[] list { get; set; }

        /// <summary>
        /// next is a string, not a bool like Paging.nextPage, so callers have to read its text.
        /// </summary>
        [DataMember(Name = "next")]
        public string next { get; set; }
    }

    [DataContract]
    public class PrivacyNumber
    {
        [DataMember(Name = "third_order_id")]
        public string third_order_id { get; set; }

        /// <summary>
        /// The wire key is exactly contect_phone, and the property name matches it.
        /// </summary>
        [DataMember(Name = "contect_phone")]
        public string contect_phone { get; set; }
    }
}
