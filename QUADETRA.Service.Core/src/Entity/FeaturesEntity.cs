/*
 * Holds one feature row as plain get/set properties. Pid points to a parent feature by id only, so
 * any tree is built outside this class, and no member checks its value.
 */
namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// c_features表：功能
    /// </summary>
    public class FeaturesEntity
    {
        private int _id;
        private int _pid;
        private string _name;
        /// <summary>
        /// Alias is free text and is not checked for uniqueness here.
        /// </summary>
        private string _alias;

        /// <summary>
        /// ID
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// 父级ID
        /// </summary>
        public int Pid
        {
            get { return _pid; }
            set { _pid = value; }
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
        /// 别名
        /// </summary>
        public string Alias
        {
            get { return _alias; }
            set { _alias = value; }
        }
    }
}
