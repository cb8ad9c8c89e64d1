/*
 * Paged response of incoming calls. Each row says whether the caller is a member and gives the
 * name, level, phone and creation time as strings.
 */
using LorveZo.DataTransportObject.PagingModel;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace LorveZo.DataTransportObject.Message
{
    [DataContract]
    public class RespondIncomingTelegramCenterDTO
    {
        [DataMember(Name = "paging")]
        public PagingDTO PagingData { set; get; }
        [DataMember(Name = "list")]
        public List<RespondIncomingTelegramCenterArrayDTO> Datas { set; get; }


    }
    [DataContract]
    public class RespondIncomingTelegramCenterArrayDTO
    {
        [DataMember(Name = "is_member")]
        public bool IsMember { set; get; }
        [DataMember(Name = "name")]
        public string Name { set; get; }
        /// <summary>
        /// Level is a string, not a number, so ordering or comparing levels needs parsing first.
        /// </summary>
        [DataMember(Name = "level")]
        public string Level { set; get; }
        [DataMember(Name = "tel")]
        public string Tel { set; get; }
        [DataMember(Name = "created")]
        public string Created { set; get; }
    }

}
