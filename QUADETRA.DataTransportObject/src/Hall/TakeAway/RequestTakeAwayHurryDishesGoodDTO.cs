/*
 * Carries an order id with page and limit, all as strings, so the paging numbers travel as text.
 */
namespace LorveZo.DataTransportObject.Hall.TakeAway
{
    public class RequestTakeAwayHurryDishesGoodDTO
    {
        /// <summary>
        /// 订单id
        /// </summary>
        [SerializerJosn("order_id", true)]
        public string OrderId { get; set; }
        [SerializerJosn("page", true)]
        public string Page { get; set; }
        [SerializerJosn("limit", true)]
        public string Limit { get; set; }
    }
}
