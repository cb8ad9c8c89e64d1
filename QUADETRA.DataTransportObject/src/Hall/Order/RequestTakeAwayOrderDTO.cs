/*
 * Carries one take-away order id, as a string under order_id.
 */
namespace LorveZo.DataTransportObject.Hall.Order
{
    public class RequestTakeAwayOrderDTO
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        [SerializerJosn("order_id", true)]
        public string OrderId
        {
            get;
            set;
        }

    }
}
