using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// Not paged: this contract does not derive from PageCondDto.
    /// </summary>
    [DataContract]
    public class EditMemberPwdCondDto
    {
        /// <summary>
        /// 用户编号
        /// </summary>
        [DataMember]
        public string member_id { get; set; }
        /// <summary>
        /// 会员密码类型
        /// </summary>
        [DataMember]
        public string type { get; set; }
        /// <summary>
        /// 会员新密码
        /// </summary>
        [DataMember]
        public string c_password { get; set; }
        /// <summary>
        /// 超级密码
        /// </summary>
        [DataMember]
        public string password { get; set; }
        /// <summary>
        /// 旧支付密码
        /// </summary>
        [DataMember]
        public string old_password { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string mark { get; set; }
    }
}
