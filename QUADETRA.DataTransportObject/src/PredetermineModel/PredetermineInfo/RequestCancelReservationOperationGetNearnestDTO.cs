/*
 * Request body that carries only the order type, under the order_type key.
 */
namespace LorveZo.DataTransportObject.PredetermineModel.PredetermineInfo
{
    public class RequestCancelReservationOperationGetNearnestDTO
    {
        [SerializerJosn("order_type", true)]
        public string OrderType { get; set; }
    }
}
