using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Settings.FunctionOptionSettings
{
    /// <summary>
    /// 功能选项
    /// </summary>
    [DataContract]
    public class RespondFunctionSettingsArrayDTO
    {
        /// <summary>
        /// 选项编号
        /// </summary>
        [DataMember(Name = "id")]
        public int ID { get; set; }

        /// <summary>
        /// 选项名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        [DataMember(Name = "sort")]
        public int Sort { get; set; }

        /// <summary>
        /// 是否选中(客户端)
        /// </summary>
        [IgnoreDataMember]
        public bool IsSelect { get; set; }
    }
}
