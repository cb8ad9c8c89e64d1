/*
 * Holds one log row as four plain get/set properties over private fields. Key and Content are
 * stored as given, with no length or format check.
 */
namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// c_log表：日志
    /// </summary>
    public class LogEntity
    {
        private int _id;
        private string _key;
        private string _content;
        /// <summary>
        /// Created is an int, so an unset entry reads 0 rather than a date.
        /// </summary>
        private int _created;

        /// <summary>
        /// ID
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// 键
        /// </summary>
        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        /// <summary>
        /// 内容
        /// </summary>
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public int Created
        {
            get { return _created; }
            set { _created = value; }
        }
    }
}
