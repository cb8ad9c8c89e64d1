/*
 * Request parameters for querying takeaway orders: the hall-order filters plus a "from" source
 * field, with Active held as a string rather than an int, and paging nested in a RequestPagingDTO.
 */
using System.Linq;
using LorveZo.DataTransportObject.PagingModel;

namespace LorveZo.DataTransportObject.OrderManagementModel
{
    /// <summary>
    /// 外卖订单
    /// </summary>
    public class RequestTakeAwayOrderDTO
    {
        [SerializerJosn("active", true)]
        public string Active { get; set; }

        [SerializerJosn("e_time", true)]
        public string EndTime { get; set; }

        [SerializerJosn("keyword", true)]
        public string Keyword { get; set; }

        [SerializerJosn("s_time", true)]
        public string StartTime { get; set; }

        [SerializerJosn("from", true)]
        public string From { get; set; }

         [SerializerJosn(true)]
        public RequestPagingDTO RequestPagingDTO { get; set; }

    }
}
