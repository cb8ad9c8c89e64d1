/*
 * Exposes cash-coupon usage records for orders through one lazily created shared instance. Each
 * method hands its arguments straight to the record service held by ServiceFactory.Intance and
 * returns that service's result unchanged. Validation, storage and what happens on an empty result
 * are therefore decided by that service. Callers can only reach the object through Instance,
 * because the constructor is private.
 */
using LorveZo.Service.Core.Dto;
using System.Collections.Generic;


namespace LorveZo.Service.Business.Logic
{
    public class MerchantCashCouponRecordServiceLogic
    {
        private static readonly object _lockObj = new object();

        private static MerchantCashCouponRecordServiceLogic _instance = null;

        private MerchantCashCouponRecordServiceLogic() { }

        /// <summary>
        /// 当前类的实例
        /// </summary>
        public static MerchantCashCouponRecordServiceLogic Instance
        {
            get
            {
                // The lock is taken on every read, not only the first, so two threads racing on
                // first access still get one shared instance.
                lock (_lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new MerchantCashCouponRecordServiceLogic();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// 新增代金券记录
        /// </summary>
        /// <param name="cashCouponRecord">代金券记录Dto</param>
        /// <returns>Base结果</returns>
        public BaseDto<int> InsertMerchantCashCouponRecord(MerchantEventCashCouponRecordDto cashCouponRecord)
        {
            return ServiceFactory.Intance.MerchantEventCashCouponRecordServiceObj.InsertMerchantEventCashCouponRecord(cashCouponRecord);
        }


        /// <summary>
        /// 获取代金券记录
        /// </summary>
        /// <param name="orderId">订单ID</param>
        /// <returns>代金券记录列表</returns>
        public List<MerchantEventCashCouponRecordDto> GetCashCouponRecords(int orderId)
        {
            return ServiceFactory.Intance.MerchantEventCashCouponRecordServiceObj.GetCashCouponRecords(orderId);
        }

        /// <summary>
        /// 获取代金券记录
        /// </summary>
        /// <param name="orderId">订单ID</param>
        /// <returns>消费的现金券抵扣</returns>
        public List<CustomCashCouponRecord> GetCashCouponRecordsPartProps(int orderId)
        {
            // Does the same order lookup as GetCashCouponRecords but returns the
            // CustomCashCouponRecord shape instead of full record DTOs.
            return ServiceFactory.Intance.MerchantEventCashCouponRecordServiceObj.GetCashCouponRecordsPartProps(orderId);
        }
    }
}
