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
        /// These properties carry no DataMember, and the class is a DataContract, so
        /// DataContractSerializer does not include them on the wire.
        /// </summary>
        public string Key { get; set; }
        public string Token { get; set; }
        public string DeviceId { get; set; }
        
    }
}
