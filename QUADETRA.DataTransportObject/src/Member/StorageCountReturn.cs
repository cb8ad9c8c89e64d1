/*
 * Storage count result: a list of per-goods totals, with the start and end time returned alongside
 * it.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Member
{
    [DataContract]
    public class StorageCountReturn
    {
        [DataMember(Name = "list")]
        public GoodStorageCount[] list { get; set; }

        [DataMember(Name = "start_time")]
        public string start_time { get; set; }

        [DataMember(Name = "end_time")]
        public string end_time { get; set; }

    }

    [DataContract]
    public class GoodStorageCount
    {
        [DataMember(Name = "goods_name")]
        public string goods_name { get; set; }

        /// <summary>
        /// total_num and s_num are strings while num is decimal, so only num can be used in
        /// arithmetic without parsing first.
        /// </summary>
        [DataMember(Name = "total_num")]
        public string total_num { get; set; }

        [DataMember(Name = "s_num")]
        public string s_num { get; set; }

        [DataMember(Name = "num")]
        public decimal num { get; set; }

        [DataMember(Name = "unit_name")]
        public string unit_name { get; set; }

    }
}
