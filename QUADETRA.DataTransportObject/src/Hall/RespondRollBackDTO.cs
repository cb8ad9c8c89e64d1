using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall
{
    /// <summary>
    /// 订单集合
    /// </summary>
    [DataContract]
    public class RespondRollBackDTO
    {
        /// <summary>
        /// 订单列表
        /// </summary>
        [DataMember(Name = "orders")]
        public RollBackOrdersDTO Orders { get; set; }
    }
}
