/*
 * Generic request wrapper, serialized by data contract, that carries DeviceId and Token alongside
 * a typed Param payload of any shape T.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.BaseDto
{
    /// <summary>
    /// 查询参数结构
    /// </summary>
    /// <typeparam name="T">结构T</typeparam>
    [DataContract]
    public class BaseCondDto<T>
    {
        [DataMember]
        public string DeviceId { get; set; }
        [DataMember]
        public string Token { get; set; }
        [DataMember]
        public T Param { get; set; }
    }

}
