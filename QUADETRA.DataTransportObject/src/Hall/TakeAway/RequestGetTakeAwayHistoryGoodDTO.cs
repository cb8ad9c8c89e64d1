/*
 * Carries a single order_id string as a request, mapped through SerializerJosn.
 */
namespace LorveZo.DataTransportObject.Hall.TakeAway
{
    public class RequestGetTakeAwayHistoryGoodDTO
    {
        [SerializerJosn("order_id", true)]
        public string OrderId { get; set; }
    }
}
