/*
 * Holds one feature-group row as five plain get/set properties over private fields, with no
 * validation or change notification.
 */
namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// c_feature_groups表：功能分组
    /// </summary>
    public class FeatureGroupsEntity
    {
        private int _id;
        /// <summary>
        /// User_id records the creating user as a bare number; no link to a user object is kept.
        /// </summary>
        private int _user_id;
        private string _name;
        private string _alias;
        /// <summary>
        /// Is_del is an int, and the setter accepts any value, so keeping it to 1 or 0 is up to
        /// callers.
        /// </summary>
        private int _is_del;

        /// <summary>
        /// ID
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// 创建user_id
        /// </summary>
        public int User_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        /// <summary>
        /// 分组中文名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 别名
        /// </summary>
        public string Alias
        {
            get { return _alias; }
            set { _alias = value; }
        }

        /// <summary>
        /// 是否删除1是0否
        /// </summary>
        public int Is_del
        {
            get { return _is_del; }
            set { _is_del = value; }
        }
    }
}
