/*
 * Data contract deriving from PageCondDto that carries a city's name, pinyin, zip code, province
 * id and hot-city flag.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class CitiesCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// 市名称
        /// </summary>
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// 市拼音
        /// </summary>
        [DataMember]
        public string Pinyin { get; set; }
        /// <summary>
        /// ZipCode is a string, so leading zeros are kept as written, and an absent value
        /// deserializes as null rather than an empty string.
        /// </summary>
        [DataMember]
        public string ZipCode { get; set; }
        /// <summary>
        /// 省份id
        /// </summary>
        [DataMember]
        public int ProvinceId { get; set; }
        /// <summary>
        /// 是否热门城市
        /// </summary>
        [DataMember]
        public SByte IsHot { get; set; }

    }
}
