/*
 * Paged search over deposit records. Besides the token and device id, it carries the key type to
 * search by, the keyword, which time field to filter on with a start and end, and the page number
 * and page size.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Member
{
    [DataContract]
    public class StoreRecordsPara
    {
        [SerializerJosn("token")]
        [DataMember(Name = "token")]
        public string Token { get; set; }

        [SerializerJosn("device_sid")]
        [DataMember(Name = "device_sid")]
        public string DeviceSid { get; set; }

        ////关键字搜索类型
        [SerializerJosn("key_type")]
        [DataMember(Name = "key_type")]
        public string key_type { get; set; }

        ////关键字
        [SerializerJosn("keywords")]
        [DataMember(Name = "keywords")]
        public string keywords { get; set; }

        ////时间类型
        [SerializerJosn("time_type")]
        [DataMember(Name = "time_type")]
        public string time_type { get; set; }

        ////开始时间
        [SerializerJosn("start_time")]
        [DataMember(Name = "start_time")]
        public string start_time { get; set; }

        ////结束时间
        [SerializerJosn("end_time")]
        [DataMember(Name = "end_time")]
        public string end_time { get; set; }

        ////第几页
        [SerializerJosn("page")]
        [DataMember(Name = "page")]
        public int page { get; set; }

        ////分页大小
        [SerializerJosn("limit")]
        [DataMember(Name = "limit")]
        public int limit { get; set; }
    }
}
