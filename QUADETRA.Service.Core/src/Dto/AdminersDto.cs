using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// adminers表：后台管理员与职员的关联
    /// </summary>
    [DataContract]
    public class AdminersDto
    {
        /// <summary>
        /// ID
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// 邮箱
        /// </summary>
        [DataMember]
        public string Email { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [DataMember]
        public int Created { get; set; }

        /// <summary>
        /// 是否超级管理员 1是0否
        /// </summary>
        [DataMember]
        public int Is_root { get; set; }

        /// <summary>
        /// 关联职员ID
        /// </summary>
        [DataMember]
        public int Staff_id { get; set; }
    }
}
