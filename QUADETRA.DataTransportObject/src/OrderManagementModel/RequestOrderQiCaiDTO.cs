/*
 * Requests one page of goods for a seat. Limit, page and seat id are all sent as strings under
 * SerializerJosn keys.
 */
namespace LorveZo.DataTransportObject.OrderManagementModel
{
    /// <summary>
    /// 启采请求
    /// </summary>
    public class RequestOrderQiCaiDTO
    {
        [SerializerJosn("limit")]
        public string Limit { get; set; }
        [SerializerJosn("page")]
        public string Page { get; set; }
        [SerializerJosn("seat_id")]
        public string Seat_Id { get; set; }

    }
}
