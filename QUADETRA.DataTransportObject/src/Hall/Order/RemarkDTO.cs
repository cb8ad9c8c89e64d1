using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 商品口味
    /// </summary>
    [DataContract]
    public class RemarkDTO
    {
        /// <summary>
        /// 口味名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 口味分组名
        /// </summary>
        [DataMember(Name = "group_name")]
        public string GroupName { get; set; }

        /// <summary>
        /// 是否选中(客户端)
        /// </summary>
        [IgnoreDataMember]
        public bool IsSelected { get; set; }
    }
}
