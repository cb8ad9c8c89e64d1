using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// Paged filter for call count rows; every numeric field defaults to 0 when it is not sent.
    /// </summary>
    [DataContract]
    public class CallCountCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// 账户ID
        /// </summary>
        [DataMember]
        public int UserId { get; set; }
        /// <summary>
        /// 手机
        /// </summary>
        [DataMember]
        public string Mobile { get; set; }
        /// <summary>
        /// 用户ID
        /// </summary>
        [DataMember]
        public int MemberId { get; set; }
        /// <summary>
        /// 改号请求数量
        /// </summary>
        [DataMember]
        public int Num { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        [DataMember]
        public int Created { get; set; }
        /// <summary>
        /// 最后修改时间
        /// </summary>
        [DataMember]
        public int Updated { get; set; }

    }
}
