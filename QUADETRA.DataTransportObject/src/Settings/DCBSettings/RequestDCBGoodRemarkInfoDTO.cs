using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Settings.DCBSettings
{
    /// <summary>
    /// 点菜宝菜品备注
    /// </summary>
    [DataContract]
    public class RequestDCBGoodRemarkInfoDTO
    {
        /// <summary>
        /// 备注名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 备注内容
        /// </summary>
        [DataMember(Name = "mark")]
        public string Mark { get; set; }
    }
}
