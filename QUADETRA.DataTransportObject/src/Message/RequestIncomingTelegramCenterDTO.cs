/*
 * Request for the unregistered incoming-call list: a version string plus paging arguments. Only
 * SerializerJosn attributes mark it, with no DataContract, and the paging attribute gives no key
 * name.
 */
using LorveZo.DataTransportObject.PagingModel;

namespace LorveZo.DataTransportObject.Message
{
    /// <summary>
    /// 通讯信息 - 未登记请求DTO
    /// </summary>
    public class RequestIncomingTelegramCenterDTO
    {
        [SerializerJosn("version")]
        public string Version { get; set; }
        /// <summary>
        /// 分页参数
        /// </summary>
        [SerializerJosn]
        public RequestPagingDTO PagingData { get; set; }
    }
}
