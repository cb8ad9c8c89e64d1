using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    #region 响应基础类

    /// <summary>
    /// 响应基础类
    /// </summary>
    [DataContract]
    public class Base
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        [DataMember]
        public bool IsSuccess { get; set; }
        /// <summary>
        /// 消息原因
        /// 如果是成功：不填
        /// 如果是失败：失败原因提示
        /// </summary>
        [DataMember]
        public string Message { get; set; }
    }
    #endregion
}
