/*
 * Serves order data to the client through a lazily created singleton that reaches the service
 * layer in two ways. Order-goods changes and KC order queries go to the KCOrderServiceLogic
 * singleton. Takeaway, checkout, plain order and discount-record calls go to an OrderServiceLogic
 * object this class creates and holds. GetKCOrderInfo and GetTakeawayOrderInfo catch every
 * exception, log it through SysLogsManager and return null. The other methods let exceptions reach
 * the caller and return the service result as is.
 */
using System;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.BaseDto;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Hall.TakeAway;
using LorveZo.DataTransportObject.FastFood;
using LorveZo.Tool.TraceManager;
using LorveZo.DataTransportObject.Print;
using LorveZo.SqlServiceHelper.Model;

namespace LorveZo.WpfClient.Business
{
    /// <summary>
    /// 订单
    /// </summary>
    public class OrderLogic
    {
        public static readonly object objLock = new object();
        private static OrderLogic _instance;
        public static OrderLogic Instance
        {
            get
            {
                lock (objLock)
                {
                    if (_instance == null)
                    {
                        _instance = new OrderLogic();
                    }

                }
                return _instance;
            }
        }
        private OrderLogic() { }

        /// <summary>
        /// Created once along with the singleton and shared by every takeaway, checkout, order and
        /// discount-record call; it is a different object from the one TakeawayOrderLogic holds.
        /// </summary>
        private readonly Service.Business.Logic.OrderServiceLogic _orderServiceLogic = new Service.Business.Logic.OrderServiceLogic();

        /// <summary>
        /// 获取快餐订单下的菜品信息
        /// </summary>
        /// <param name="orderId">订单ID</param>
        /// <returns></returns>
        public RespondGetHistoryGoodDTO GetKcOrderGoodInfoByOrderId(int orderId, bool includeDelete = false)
        {
            // includeDelete defaults to false and is passed to the service unchanged, together
            // with the order ID.
            return Service.Business.Logic.KCOrderServiceLogic.Instance.GetKcOrderGoodInfoByOrderId(orderId, includeDelete);
        }

        /// <summary>
        /// 变更订单中的菜品
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public BaseDto<int> KcChangeOrderGoods(DataTransportObject.Print.Order order)
        {
            // KcChangeOrderGoods and GeneralChangeOrderGoods take the same Print.Order and return
            // a BaseDto<int>, differing only in which service method handles it. The result is
            // passed back unchecked.
            return Service.Business.Logic.KCOrderServiceLogic.Instance.KcChangeOrderGoods(order);
        }

        /// <summary>
        /// 变更快餐订单中的价格信息
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public BaseDto<int> GeneralChangeOrderGoods(DataTransportObject.Print.Order order)
        {
            return Service.Business.Logic.KCOrderServiceLogic.Instance.GeneralChangeOrderGoods(order);
        }

        /// <summary>
        /// 快餐订单
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public KCOrderInfo GetKCOrderInfo(int orderId)
        {
            try
            {
                // Any exception from the lookup is logged under the name "GetKCOrderInfo" and
                // turned into null, so null means either no order or a failure.
                return Service.Business.Logic.KCOrderServiceLogic.Instance.GetKCOrderInfo(orderId);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "GetKCOrderInfo", "");
                return null;
            }
        }

        /// <summary>
        /// 外卖订单
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public RespondTakeAwayGetOrderInfoDTO GetTakeawayOrderInfo(int orderId)
        {
            try
            {
                // Follows the same pattern as GetKCOrderInfo, logged as "GetTakeawayOrderInfo".
                // GetTakeawayInfo below has no such guard, so its exceptions reach the caller.
                return _orderServiceLogic.GetTakeawayOrderInfo(orderId);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "GetTakeawayOrderInfo", "");
                return null;
            }
        }

        /// <summary>
        /// 获取指定外卖单关联信息
        /// </summary>
        /// <param name="takeawayOrderId"></param>
        /// <returns></returns>
        public TakeawayOrderDto GetTakeawayInfo(int takeawayOrderId)
        {
            return _orderServiceLogic.GetTakeawayInfo(takeawayOrderId);
        }

        /// <summary>
        /// 获取结算订单初始化信息
        /// </summary>
        public BaseDto<CheckoutInitOrder> GetCheckoutOrderInfo(int orderId, int seatId, IndustryType type)
        {
            // The order ID, seat ID and industry type all go to the service unchanged, and its
            // BaseDto is returned with its own success flag.
            return _orderServiceLogic.GetCheckoutOrderInfo(orderId, seatId,type);
        }


        /// <summary>
        /// 获取订单
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public OrderDto GetOrder(int orderId)
        {
            return _orderServiceLogic.GetOrder(orderId);
        }

        /// <summary>
        /// 获取订单打折记录
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public OrderDiscountRecordDto GetOrderDiscountRecord(int orderId)
        {
            return _orderServiceLogic.GetOrderDiscountRecord(orderId);
        }

        /// <summary>
        /// 添加订单打折记录
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        public BaseDto<int> InsertOrderDiscountRecord(OrderDiscountRecordDto record)
        {
            // Insert and update both return the service's BaseDto<int> without checking IsSuccess,
            // so the caller decides how to handle a failure.
            return _orderServiceLogic.InsertOrderDiscountRecord(record);
        }

        /// <summary>
        /// 修改订单打折记录
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        public BaseDto<int> UpdateOrderDiscountRecord(OrderDiscountRecordDto record)
        {
            return _orderServiceLogic.UpdateOrderDiscountRecord(record);
        }

    }
}
