using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;
namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// 会员查询条件
    /// </summary>
    [DataContract]
    public class MemberCondDto:PageCondDto
    {
        /// <summary>
        /// These properties carry DataMember, and the class is a DataContract, so
        /// DataContractSerializer includes them on the wire.
        /// </summary>
        [DataMember]
        public string Key { get; set; }
        [DataMember]
        public string Token { get; set; }
        [DataMember]
        public string DeviceId { get; set; }
        
    }
}
