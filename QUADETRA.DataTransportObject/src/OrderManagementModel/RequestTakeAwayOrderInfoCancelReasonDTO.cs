/*
 * Request body for cancelling a takeaway order; unlike the hall variant it carries no seat ID.
 */
namespace LorveZo.DataTransportObject.OrderManagementModel
{
    public class RequestTakeAwayOrderInfoCancelReasonDTO
    {

        [SerializerJosn("order_id", true)]
        public string OrderID { get; set; }

        [SerializerJosn("cancel_reason", true)]
        public string CancelReason { get; set; }
    }
}
