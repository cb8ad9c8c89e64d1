/*
 * Carries the same order ID and type as the earnest-check request, plus a refund_type string sent
 * with the refund request.
 */
namespace LorveZo.DataTransportObject.PredetermineModel.PredetermineInfo
{
    public class RequestCancelReservationOperationHasEarnestRefundOrderDTO
    {
        [SerializerJosn("order_id", true)]
        public string OrderID { get; set; }

        [SerializerJosn("order_type", true)]
        public string OrderType { get; set; }

        [SerializerJosn("refund_type", true)]
        public string RefundType { get; set; }
    }
}
