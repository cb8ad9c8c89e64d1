/*
 * Generic reply envelope that pairs a success flag and a message with a typed payload; as a data
 * contract, only the three marked members serialize.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject
{
    #region 返回消息数据模型类
    /// <summary>
    /// 返回消息的基类
    /// </summary>
    [DataContract]
    public class BaseJsonData<T>
    {
        [DataMember]
        public bool result { get; set; }

        [DataMember]
        public string msg { get; set; }

        [DataMember]
        public T data { get; set; }
    }
    #endregion
}
