/*
 * Carries one administrator row as seven mutable properties. Each is a plain get/set over its
 * private field, with no validation, no defaults beyond the CLR zero or null, and no change
 * notification. AdminersDto has identical members with data-contract attributes added.
 */
namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// adminers表：后台管理员与职员的关联
    /// </summary>
    public class AdminersEntity
    {
        private int _id;
        private string _password;
        private string _name;
        private string _email;
        /// <summary>
        /// Created is an int here, not a DateTime, so any conversion to a date is left to callers.
        /// </summary>
        private int _created;
        /// <summary>
        /// The setter accepts any int; nothing here limits it to 1 or 0.
        /// </summary>
        private int _is_root;
        private int _staff_id;

        /// <summary>
        /// ID
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public int Created
        {
            get { return _created; }
            set { _created = value; }
        }

        /// <summary>
        /// 是否超级管理员 1是0否
        /// </summary>
        public int Is_root
        {
            get { return _is_root; }
            set { _is_root = value; }
        }

        /// <summary>
        /// 关联职员ID
        /// </summary>
        public int Staff_id
        {
            get { return _staff_id; }
            set { _staff_id = value; }
        }
    }
}
