/*
 * Request for a page of privacy numbers: the token, the device id and an int page number.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.OrderManagementModel
{
    [DataContract]
    public class PrivacyPara
    {
        [SerializerJosn("token")]
        [DataMember(Name = "token")]
        public string Token { get; set; }

        [SerializerJosn("device_sid")]
        [DataMember(Name = "device_sid")]
        public string DeviceSid { get; set; }

        /// <summary>
        /// Page is the only paging input, and no page size is sent.
        /// </summary>
        [SerializerJosn("page")]
        [DataMember(Name = "page")]
        public int Page { get; set; }
    }
}
