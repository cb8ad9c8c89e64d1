using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.LoginModel
{
    /// <summary>
    /// 响应注册返回消息实体
    /// </summary>
    [DataContract]
    public class RespondRegisterDTO
    {
        /// <summary>
        /// 返回消息
        /// </summary>
        [DataMember(Name = "msg")]
        public string ResultMsg { get; set; }

        /// <summary>
        /// 邮箱
        /// </summary>
        [DataMember(Name = "email")]
        public string Email { get; set; }
    }
}
