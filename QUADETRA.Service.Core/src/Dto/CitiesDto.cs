using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// c_cities表
    /// </summary>
    [DataContract]
    public class CitiesDto
    {
        /// <summary>
        /// Is_hot uses 1 and 0 rather than a bool.
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// 城市名称
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// 城市拼音,暂时不用
        /// </summary>
        [DataMember]
        public string Pinyin { get; set; }

        /// <summary>
        /// 邮编
        /// </summary>
        [DataMember]
        public string Zip_code { get; set; }

        /// <summary>
        /// 省 id
        /// </summary>
        [DataMember]
        public int Province_id { get; set; }

        /// <summary>
        /// 1：是 0：否
        /// </summary>
        [DataMember]
        public int Is_hot { get; set; }
    }
}
