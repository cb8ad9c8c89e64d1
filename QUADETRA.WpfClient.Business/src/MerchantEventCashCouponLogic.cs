/*
 * Fetches one cash coupon by ID through a lazily created singleton that forwards to the
 * MerchantEventCashCouponServiceLogic singleton and returns its DTO unchanged.
 */
namespace LorveZo.WpfClient.Business
{
    using LorveZo.Service.Core.Condto;
    using LorveZo.Service.Core.Dto;
    using LorveZo.Service.Core.BaseDto;

    /// <summary>
    /// 优惠券逻辑
    /// </summary>
    public class MerchantEventCashCouponLogic
    {
        private MerchantEventCashCouponLogic()
        {
        }

        private static readonly object _lockObj = new object();
        private static MerchantEventCashCouponLogic _instance;
        public static MerchantEventCashCouponLogic Instance
        {
            get
            {
                // Creation sits inside the lock, so concurrent first calls share one instance; the
                // private constructor blocks any other way of creating one.
                lock (_lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new MerchantEventCashCouponLogic();
                    }
                }

                return _instance;
            }
        }
    
        /// <summary>
        /// 获取单条优惠券
        /// </summary>
        /// <returns></returns>
        public MerchantEventCashCouponDto GetCashCoupon(int couponId)
        {
            return Service.Business.Logic.MerchantEventCashCouponServiceLogic.Instance.GetCashCoupon(couponId);
        }
    }
}
