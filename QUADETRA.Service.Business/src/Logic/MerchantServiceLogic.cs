/*
 * Reads merchant data for other logic classes: the plain merchant record, a checkout-specific view
 * and the takeaway fees. Each comes from one call to the merchants service from
 * ServiceFactory.Intance, behind a lazily created shared instance.
 */
using LorveZo.Service.Core.Dto;
using System;


namespace LorveZo.Service.Business.Logic
{
    public class MerchantServiceLogic
    {
        private static readonly object _lockObj = new object();

        private static MerchantServiceLogic _instance = null;

        private MerchantServiceLogic() { }

        /// <summary>
        /// 当前类的实例
        /// </summary>
        public static MerchantServiceLogic Instance
        {
            get
            {
                // Locking on every access keeps creation to one object even when first calls run
                // at the same time.
                lock (_lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new MerchantServiceLogic();
                    }
                }
                return _instance;
            }
        }

        public MerchantsDto GetMerchant()
        {
            return ServiceFactory.Intance.MerchantsServiceObj.QueryMerchant();
        }

        /// <summary>
        /// 获取结账用商户信息
        /// </summary>
        /// <returns></returns>
        public MerchantForCheckout GetMerchantForCheckout()
        {
            return ServiceFactory.Intance.MerchantsServiceObj.GetMerchantForCheckout();
        }

        /// <summary>
        /// 获取商户外卖设置的服务费、打包费
        /// </summary>
        /// <returns>(服务费，打包费)</returns>
        public Tuple<decimal, decimal> GetMerchantTakeawayFees()
        {
            // Item1 is the service fee and Item2 the packing fee, in the order the summary's tuple
            // gives.
            return ServiceFactory.Intance.MerchantsServiceObj.GetMerchantTakeawayFees();
        }
    }
}
