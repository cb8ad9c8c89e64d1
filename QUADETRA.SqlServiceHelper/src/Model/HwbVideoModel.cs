/*
 * Holds a token and device_sid pair marked for DataContract serialization and for
 * SerializerJosnAttribute, with the same key in each.
 */
using System.Runtime.Serialization;
using LorveZo.DataTransportObject;


namespace LorveZo.SqlServiceHelper.Model
{
    [DataContract]
    public class HwbVideoModel
    {
        [DataMember]
        [SerializerJosnAttribute("token", true)]
        public string Token { get; set; }

        [DataMember]
        [SerializerJosnAttribute("device_sid", true)]
        public string DeviceSid { get; set; }
    }
}
