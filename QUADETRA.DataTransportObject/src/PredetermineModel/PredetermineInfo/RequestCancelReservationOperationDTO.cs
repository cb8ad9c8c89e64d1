/*
 * Request body for cancelling a reservation: an active-state string, the cancel reason and the
 * reservation ID, under snake-case keys.
 */
namespace LorveZo.DataTransportObject.PredetermineModel.PredetermineInfo
{
    public class RequestCancelReservationOperationDTO
    {
        [SerializerJosn("active", true)]
        public string Active { get; set; }

        [SerializerJosn("cancel_reason", true)]
        public string CancelReason { get; set; }

        [SerializerJosn("id", true)]
        public string ID { get; set; }
    }
}
