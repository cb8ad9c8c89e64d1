using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    #region 响应基础类

    /// <summary>
    /// 响应基础类
    /// </summary>	
    [DataContract]
    public class BaseCSDto<T>
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        [DataMember]
        public bool result { get; set; }
        /// <summary>
        /// 消息原因
        /// 如果是成功：不填
        /// 如果是失败：失败原因提示
        /// </summary>
        [DataMember]
        public string msg { get; set; }
        /// <summary>
        /// 类型结果
        /// </summary>	
        [DataMember]
        public T data { get; set; }
    }
    #endregion
}
