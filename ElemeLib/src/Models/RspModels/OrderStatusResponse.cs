/*
 * Holds an order status typed as OrderStatuses together with an untyped extra payload, unlike the
 * push models, which keep the status as a plain int.
 */
using ElemeLib.Models.Enums;

namespace ElemeLib.Models.RspModels
{
    /// <summary>
    /// 订单状态返回类
    /// </summary>
    public class OrderStatusResponse
    {
        private OrderStatuses status_code;

        public OrderStatuses Status_code
        {
            get { return status_code; }
            set { status_code = value; }
        }

        private object extra;

        public object Extra
        {
            get { return extra; }
            set { extra = value; }
        }
    }
}
