/*
 * Take-away form of the member or voucher cancel request. It carries only order_id and has no seat
 * id.
 */
namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 外卖下单模块取消会员或者代金券数据传输对象
    /// </summary>
    public class RequestTakeAwayCancelMemberOrVoulerDTO
    {
        /// <summary>
        /// 订单Id
        /// </summary>
        [SerializerJosn("order_id", true)]
        public string OrderId
        {
            get;
            set;
        }
    }
}
