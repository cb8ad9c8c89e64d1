/*
 * Request body for cancelling a hall order, carrying the seat ID, order ID and cancel reason under
 * snake-case keys.
 */
namespace LorveZo.DataTransportObject.OrderManagementModel
{
    public class RequestHallOrderInfoCancelReasonDTO
    {
        [SerializerJosn("seat_id", true)]
        public string SeatID { get; set; }

        [SerializerJosn("order_id", true)]
        public string OrderID { get; set; }

        [SerializerJosn("cancel_reason", true)]        
        public string CancelReason { get; set; }
    }
}
