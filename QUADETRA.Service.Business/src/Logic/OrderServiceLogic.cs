/*
 * Gives order, discount-record, checkout and takeaway lookups and writes. Each method opens its
 * own database context from DbContextFactory on the connection named defaultConnectDB, gets a
 * repository service bound to that context through ServiceHelper, makes one call and disposes the
 * context before returning. No state is kept between calls, so two methods called in turn run on
 * separate contexts. There is no shared instance, and callers create the class with new.
 */
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Service.Core.Helpers;
using LorveZo.Service.Repository;
using LorveZo.DataTransportObject.Hall.TakeAway;

namespace LorveZo.Service.Business.Logic
{
    public class OrderServiceLogic
    {
        /// <summary>
        /// 根据订单id获取订单信息
        /// </summary>
        /// <returns></returns>
        public OrderDto GetOrder(int orderId)
        {
            // The context lives only for this call and is disposed when the using block ends,
            // including when GetOrderInfoById throws.
            using (var db = DbContextFactory.Instance.CreateContext("defaultConnectDB"))
            {
                var service = ServiceHelper<OrderService>.GetService(db);
                return service.GetOrderInfoById(orderId);
            }
        }


        /// <summary>
        /// 根据订单id获取折扣信息
        /// </summary>
        /// <returns></returns>
        public OrderDiscountRecordDto GetOrderDiscountRecord(int orderId)
        {
            using (var db = DbContextFactory.Instance.CreateContext("defaultConnectDB"))
            {
                var service = ServiceHelper<OrderDiscountRecordService>.GetService(db);
                return service.QueryDiscountRecordByOrderId(orderId);
            }
        }

        /// <summary>
        /// 插入折扣记录
        /// </summary>
        /// <returns></returns>
        public BaseDto<int> InsertOrderDiscountRecord(OrderDiscountRecordDto record)
        {
            using (var db = DbContextFactory.Instance.CreateContext("defaultConnectDB"))
            {
                var service = ServiceHelper<OrderDiscountRecordService>.GetService(db);
                return service.InsertOrderDiscountRecord(record);
            }
        }

        /// <summary>
        /// 插入订单记录
        /// </summary>
        /// <returns></returns>
        public BaseDto<int> InsertOrder(OrderDto corder)
        {
            using (var db = DbContextFactory.Instance.CreateContext("defaultConnectDB"))
            {
                var service = ServiceHelper<OrderService>.GetService(db);
                return service.InsertOrder(corder);
            }
        }

        /// <summary>
        /// 更新折扣记录
        /// </summary>
        /// <returns></returns>
        public BaseDto<int> UpdateOrderDiscountRecord(OrderDiscountRecordDto record)
        {
            using (var db = DbContextFactory.Instance.CreateContext("defaultConnectDB"))
            {
                var service = ServiceHelper<OrderDiscountRecordService>.GetService(db);
                return service.UpdateOrderDiscountRecord(record);
            }
        }

        /// <summary>
        /// 获取一个订单信息（包括门店，外卖，码上用）
        /// </summary>
        /// <param name="orderId">订单id</param>
        /// <param name="type">订单类型（门店）</param>
        /// <returns></returns>
        public BaseDto<CheckoutInitOrder> GetCheckoutOrderInfo(int orderId, int seatId, IndustryType type)
        {
            using (var db = DbContextFactory.Instance.CreateContext("defaultConnectDB"))
            {
                var service = ServiceHelper<OrderService>.GetService(db);
                // The industry type picks the service method. Hall uses both orderId and seatId,
                // while Takeout and Snack use orderId alone and ignore seatId. For example,
                // Takeout with orderId 12 and seatId 3 calls TakeawayGetCheckoutOrderInfo(12).
                switch (type)
                {
                    case IndustryType.Hall:
                        return service.HallGetCheckoutOrderInfo(orderId, seatId);
                    case IndustryType.Takeout:
                        return service.TakeawayGetCheckoutOrderInfo(orderId);
                    case IndustryType.Snack:
                        return service.KcGetCheckoutOrderInfo(orderId);
                    // Any other IndustryType value breaks out here, the context is disposed, and
                    // the method returns null instead of a BaseDto. Callers must therefore check
                    // for null as well as IsSuccess.
                    default:
                        break;
                }
            }
            return null;
        }

        /// <summary>
        /// 根据外卖订单ID获得外卖信息
        /// </summary>
        /// <param name="takeawayOrderId">完整外卖订单ID</param>
        /// <returns>Not null if success</returns>
        public TakeawayOrderDto GetTakeawayInfo(int takeawayOrderId)
        {
            using (var db = DbContextFactory.Instance.CreateContext("defaultConnectDB"))
            {
                return ServiceHelper<TakeawayOrderService>.GetService(db).GetTakeawayInfo(takeawayOrderId);
            }
        }

        public RespondTakeAwayGetOrderInfoDTO GetTakeawayOrderInfo(int orderId)
        {
            using (var db = DbContextFactory.Instance.CreateContext("defaultConnectDB"))
            {
                var result = ServiceHelper<TakeawayOrderService>.GetService(db).GetTakeawayOrderInfo(orderId);
                // Only the Result payload is handed back, so any status or message in the wrapper
                // from GetTakeawayOrderInfo does not reach the caller.
                return result.Result;

            }
        }
    }
}
