/*
 * Data contract that links a goods id to a picture URL and a detail URL, with Active as an int
 * flag.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class UrlsDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Goods_id { get; set; }

        [DataMember]
        public string Pic_url { get; set; }

        [DataMember]
        public string Detail_url { get; set; }

        [DataMember]
        public int Active { get; set; }
    }
}
