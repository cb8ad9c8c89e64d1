using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 下单 菜单折扣增加返回数据传输对象
    /// </summary>
    [DataContract]
    public class RespondAddPrivilegeDTO
    {
        /// <summary>
        /// 菜单折扣对比检测是否小于服务器默认折扣
        /// </summary>
        [DataMember(Name = "check")]
        public bool Check { get; set; }
    }
}
