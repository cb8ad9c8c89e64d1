/*
 * Holds one auto-voice setting row as four plain get/set properties over private fields. It
 * matches AutoVoiceDto member for member but has no serialization attributes.
 */
namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// c_auto_voice表：自动语音播报设置
    /// </summary>
    public class AutoVoiceEntity
    {
        private int _id;
        private string _key;
        private string _name;
        /// <summary>
        /// Is_open is an int flag, and the setter accepts any value, not only 0 or 1.
        /// </summary>
        private int _is_open;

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
        /// 名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 是否开启
        /// </summary>
        public int Is_open
        {
            get { return _is_open; }
            set { _is_open = value; }
        }
    }
}
