/*
 * Reads merchant data for the client through a lazily created singleton. Its three methods forward
 * to the MerchantServiceLogic singleton and return the full merchant info, the checkout subset, or
 * the takeaway fees as a pair of decimals.
 */
using System;
using LorveZo.Service.Core.Dto;

namespace LorveZo.WpfClient.Business
{
    /// <summary>
    /// 商户相关逻辑
    /// </summary>
    public class MerchantsLogic
    {
        public static readonly object objLock = new object();
        private static MerchantsLogic _instance;
        public static MerchantsLogic Instance
        {
            get
            {
                lock (objLock)
                {
                    if (_instance == null)
                    {
                        _instance = new MerchantsLogic();
                    }

                }
                return _instance;
            }
        }
        private MerchantsLogic(){ }

        /// <summary>
        /// 获取商户基本信息
        /// </summary>
        /// <returns></returns>
        public MerchantsDto GetMerchant()
        {
            return Service.Business.Logic.MerchantServiceLogic.Instance.GetMerchant();
        }

        /// <summary>
        /// 获取结算用到的的商户基本信息
        /// </summary>
        /// <returns></returns>
        public MerchantForCheckout GetMerchantForCheckout()
        {
            return Service.Business.Logic.MerchantServiceLogic.Instance.GetMerchantForCheckout();
        }

        /// <summary>
        /// 获取外卖费用信息
        /// </summary>
        /// <returns>
        /// 返回值：Item1是起送费，Item2是配送费，价格同时为零表示外卖没有配送费，
        /// </returns>
        public Tuple<decimal, decimal> GetMerchantTakeawayFees()
        {
            // The tuple is passed on unchanged. A caller testing for "no delivery fee" must check
            // both items, because (0, 5) still has a fee.
            return Service.Business.Logic.MerchantServiceLogic.Instance.GetMerchantTakeawayFees();
        }
    }
}
