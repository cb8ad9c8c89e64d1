/*
 * Data contract deriving from PageCondDto that carries an account's password, name, email,
 * creation value, root flag and staff id.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class AdminersCondDto : PageCondDto
    {
        /// <summary>
        /// Like every int member here, Id reads as 0 when absent, so 0 cannot be told apart from an
        /// id that was never sent.
        /// </summary>
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        [DataMember]
        public string Password { get; set; }
        /// <summary>
        /// 用户名称
        /// </summary>
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// 邮箱
        /// </summary>
        [DataMember]
        public string Email { get; set; }
        /// <summary>
        /// Created is an int rather than a DateTime, so any time it stands for is a plain number
        /// that readers and writers must interpret the same way.
        /// </summary>
        [DataMember]
        public int Created { get; set; }
        /// <summary>
        /// 是否为root账户
        /// </summary>
        [DataMember]
        public int IsRoot { get; set; }
        /// <summary>
        /// 员工ID
        /// </summary>
        [DataMember]
        public int StaffId { get; set; }

    }
}
