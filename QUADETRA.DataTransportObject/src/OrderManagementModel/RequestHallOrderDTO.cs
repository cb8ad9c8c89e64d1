/*
 * Request parameters for querying hall orders: an integer active filter, start and end time
 * strings, a keyword, and paging nested as a RequestPagingDTO that is tagged without a key name.
 */
using LorveZo.DataTransportObject.PagingModel;

namespace LorveZo.DataTransportObject.OrderManagementModel
{
    /// <summary>
    /// 大厅订单
    /// </summary>
    public class RequestHallOrderDTO
    {
        [SerializerJosn("active", true)]
        public int Active { get; set; }

        [SerializerJosn("s_time", true)]
        public string STime { get; set; }

        [SerializerJosn("e_time", true)]
        public string ETime { get; set; }

        [SerializerJosn("keyword", true)]
        public string Keyword { get; set; }

        [SerializerJosn(true)]
        public RequestPagingDTO RequestPagingDTO { get; set; }

    }
}
