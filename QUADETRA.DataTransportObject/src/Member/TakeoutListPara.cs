/*
 * Paged request for the take-out history of one deposit, identified by storage_id.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Member
{
    [DataContract]
    public class TakeoutListPara
    {
        [SerializerJosn("token")]
        [DataMember(Name = "token")]
        public string Token { get; set; }

        [SerializerJosn("device_sid")]
        [DataMember(Name = "device_sid")]
        public string DeviceSid { get; set; }

        /// <summary>
        /// storage_id is an int here but a string in TakeOutStorePara and StoreRecord, so a value
        /// taken from a StoreRecord has to be parsed before it is assigned.
        /// </summary>
        [SerializerJosn("storage_id")]
        [DataMember(Name = "storage_id")]
        public int storage_id { get; set; }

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
