using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// c_feature_groups表
    /// </summary> 
    [DataContract]
    public class FeatureGroupsDto
    {
        /// <summary>
        /// Is_del uses 1 for deleted and 0 for kept.
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// 创建user_id
        /// </summary> 
        [DataMember]
        public int User_id { get; set; }

        /// <summary>
        /// 分组中文名称
        /// </summary> 
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// 别名
        /// </summary> 
        [DataMember]
        public string Alias { get; set; }

        /// <summary>
        /// 是否删除1是0否
        /// </summary> 
        [DataMember]
        public int Is_del { get; set; }
    }
}
