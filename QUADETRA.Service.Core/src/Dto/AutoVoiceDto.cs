using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// c_auto_voice表：自动语音播报设置
    /// </summary>
    [DataContract]
    public class AutoVoiceDto
    {
        /// <summary>
        /// ID
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// 键
        /// </summary>
        [DataMember]
        public string Key { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// 是否开启
        /// </summary>
        [DataMember]
        public int Is_open { get; set; }
    }
}
