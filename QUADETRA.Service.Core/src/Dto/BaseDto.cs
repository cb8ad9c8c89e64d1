/*
 * Generic result envelope: IsSuccess and Message carry the outcome, and Result carries a payload
 * of type T, which is default(T) until set.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class BaseDto<T>
    {
        [DataMember]
        public bool IsSuccess { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public T Result { get; set; }
    }
}
