using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// district表：区县
    /// </summary>
    [DataContract]
    public class DistrictDto
    {
        /// <summary>
        /// ID
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// 区县名称
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// 对应城市ID
        /// </summary>
        [DataMember]
        public int City_id { get; set; }
    }
}
