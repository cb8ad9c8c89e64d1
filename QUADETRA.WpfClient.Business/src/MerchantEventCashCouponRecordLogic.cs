/*
 * Records and reads coupon usage for orders through a lazily created singleton over the
 * MerchantCashCouponRecordServiceLogic singleton. An insert reports only whether it succeeded. The
 * two order-ID queries return either full record DTOs or lighter CustomCashCouponRecord rows.
 */
using System.Collections.Generic;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.BaseDto;

namespace LorveZo.WpfClient.Business
{
    /// <summary>
    /// 优惠券使用记录逻辑
    /// </summary>
    public class MerchantEventCashCouponRecordLogic
    {
        private MerchantEventCashCouponRecordLogic() { }

        private static readonly object _lockObj = new object();
        private static MerchantEventCashCouponRecordLogic _instance;
        public static MerchantEventCashCouponRecordLogic Instance
        {
            get
            {
                lock (_lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new MerchantEventCashCouponRecordLogic();
                    }

                }
                return _instance;
            }
        }

        /// <summary>
        /// 插入优惠券使用记录
        /// </summary>
        /// <param name="cashCouponRecord"></param>
        /// <returns></returns>
        public bool InsertCashCouponRecord(MerchantEventCashCouponRecordDto cashCouponRecord)
        {
            var dtoBase = Service.Business.Logic.MerchantCashCouponRecordServiceLogic.Instance.InsertMerchantCashCouponRecord(cashCouponRecord);
            // Only IsSuccess is kept; the reply's Result and Message are discarded, so a caller
            // cannot learn why an insert failed or what it produced.
            return dtoBase.IsSuccess;
        }

        /// <summary>
        /// 获取优惠卷使用记录
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public List<MerchantEventCashCouponRecordDto> GetCashCouponRecords(int orderId)
        {
            // Returns the full DTO list for one order exactly as the service supplies it.
            return Service.Business.Logic.MerchantCashCouponRecordServiceLogic.Instance.GetCashCouponRecords(orderId);
        }

        /// <summary>
        /// 获取优惠卷使用记录
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public List<CustomCashCouponRecord> GetCashCouponRecordsPartProps(int orderId)
        {
            // Uses the same order-ID lookup, but the service fills CustomCashCouponRecord objects
            // instead of full DTOs.
            return Service.Business.Logic.MerchantCashCouponRecordServiceLogic.Instance.GetCashCouponRecordsPartProps(orderId);
        }
    }
}
