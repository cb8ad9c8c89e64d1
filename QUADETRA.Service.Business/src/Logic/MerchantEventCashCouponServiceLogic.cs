/*
 * Gives a shared, lazily created entry point for reading a merchant event cash coupon by its id.
 * The one method forwards the id to the coupon service from ServiceFactory.Intance and returns
 * whatever that service yields.
 */
using LorveZo.Service.Core.Dto;


namespace LorveZo.Service.Business.Logic
{
    public class MerchantEventCashCouponServiceLogic
    {
        private static readonly object _lockObj = new object();

        private static MerchantEventCashCouponServiceLogic _instance = null;

        private MerchantEventCashCouponServiceLogic() { }

        /// <summary>
        /// 当前类的实例
        /// </summary>
        public static MerchantEventCashCouponServiceLogic Instance
        {
            get
            {
                lock (_lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new MerchantEventCashCouponServiceLogic();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// 获取代金券信息
        /// </summary>
        /// <returns></returns>
        public MerchantEventCashCouponDto GetCashCoupon(int couponId)
        {
            // couponId is not checked here, so a zero, negative or unknown id reaches
            // QueryCashCoupon as given.
            return ServiceFactory.Intance.MerchantEventCashCouponServiceObj.QueryCashCoupon(couponId);
        }
    }
}
