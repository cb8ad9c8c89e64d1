/*
 * Query for storage counts: caller token and device id plus a keyword and a start and end time,
 * all sent as strings under matching SerializerJosn and DataMember keys.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Member
{
    [DataContract]
    public class StorageCountPara
    {
        [SerializerJosn("token")]
        [DataMember(Name = "token")]
        public string Token { get; set; }

        [SerializerJosn("device_sid")]
        [DataMember(Name = "device_sid")]
        public string DeviceSid { get; set; }

        ////关键字
        [SerializerJosn("keywords")]
        [DataMember(Name = "keywords")]
        public string keywords { get; set; }

        ////开始时间
        [SerializerJosn("start_time")]
        [DataMember(Name = "start_time")]
        public string start_time { get; set; }

        ////结束时间
        [SerializerJosn("end_time")]
        [DataMember(Name = "end_time")]
        public string end_time { get; set; }
    }
}
