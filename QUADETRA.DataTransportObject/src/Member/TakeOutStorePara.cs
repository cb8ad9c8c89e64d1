/*
 * Request to take goods out of a deposit: the storage id, quantity, staff member and a remark,
 * along with the token and device id.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Member
{
    [DataContract]
    public class TakeOutStorePara
    {
        [SerializerJosn("token")]
        [DataMember(Name = "token")]
        public string Token { get; set; }

        [SerializerJosn("device_sid")]
        [DataMember(Name = "device_sid")]
        public string DeviceSid { get; set; }

        [SerializerJosn("storage_id")]
        [DataMember(Name = "storage_id")]
        public string storage_id { get; set; }

        /// <summary>
        /// num is decimal, so a partial take-out can be expressed.
        /// </summary>
        [SerializerJosn("num")]
        [DataMember(Name = "num")]
        public decimal num { get; set; }

        /// <summary>
        /// staff_id is a string here but an int in AddStoragePara, although both use the same wire
        /// key.
        /// </summary>
        [SerializerJosn("staff_id")]
        [DataMember(Name = "staff_id")]
        public string staff_id { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [SerializerJosn("remark")]
        [DataMember(Name = "remark")]
        public string remark { get; set; }   
    }
}
