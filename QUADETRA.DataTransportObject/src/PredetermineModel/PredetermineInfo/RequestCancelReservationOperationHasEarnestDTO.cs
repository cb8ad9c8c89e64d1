/*
 * Request body that names an order by its ID and type, under the order_id and order_type keys.
 */
namespace LorveZo.DataTransportObject.PredetermineModel.PredetermineInfo
{
    public class RequestCancelReservationOperationHasEarnestDTO
    {
        [SerializerJosn("order_id", true)]
        public string OrderID { get; set; }

        [SerializerJosn("order_type", true)]
        public string OrderType { get; set; }
    }
}
