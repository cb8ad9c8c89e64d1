using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// c_features表：功能
    /// </summary>
    [DataContract]
    public class FeaturesDto
    {
        /// <summary>
        /// ID
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// 父级ID
        /// </summary>
        [DataMember]
        public int Pid { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// 别名
        /// </summary>
        [DataMember]
        public string Alias { get; set; }
    }
}
