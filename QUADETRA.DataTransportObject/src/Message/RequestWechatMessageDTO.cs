/*
 * Request for WeChat messages: a version string plus paging arguments.
 */
using LorveZo.DataTransportObject.PagingModel;

namespace LorveZo.DataTransportObject.Message
{
    /// <summary>
    /// 微信留言请求DTO
    /// </summary>
    public class RequestWechatMessageDTO
    {
        [SerializerJosn("version")]
        public string Version { get; set; }
        /// <summary>
        /// This attribute has no key name, unlike the one on Version.
        /// </summary>
        [SerializerJosn]
        public RequestPagingDTO PagingData { get; set; }
    }
}
