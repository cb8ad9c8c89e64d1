/*
 * Pairs the order status returned for a cancel or refund request with the local order id it
 * belongs to, so a caller can match the reply to its own record.
 */
namespace ElemeLib.Models.RspModels
{
    /// <summary>
    /// 申请退款返回类
    /// </summary>
    public class CancelOrderStatus
    {

        private OrderStatusResponse statusResponse;
        public OrderStatusResponse StatusResponse
        {
            get { return statusResponse; }
            set { statusResponse = value; }
        }

        private string localOrderId;
        public string LocalOrderId
        {
            get { return localOrderId; }
            set { localOrderId = value; }
        }
    }
}
