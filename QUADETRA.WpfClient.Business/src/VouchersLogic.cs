/*
 * Gives the client voucher order, voucher and cash rule lookups through one lazily created shared
 * instance, each forwarded to VouchersServiceLogic.Instance.
 */
using System.Collections.Generic;
using LorveZo.Service.Business.Logic;
using LorveZo.Service.Core.Dto;

namespace LorveZo.WpfClient.Business
{
    public class VouchersLogic
    {
        #region public

        public static VouchersLogic Instance
        {
            get
            {
                // The lock lets only one of several concurrent first calls create the instance;
                // every later read still takes the lock.
                lock (_lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new VouchersLogic();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Each lookup hands its argument to the service singleton unchanged and returns that
        /// result as is.
        /// </summary>
        public VoucherOrdersDto GetVoucherOrder(string voucherNumber)
        {
            return VouchersServiceLogic.Instance.GetVoucherOrder(voucherNumber);
        }

        public VouchersDto GetVoucher(string voucherNumber)
        {
            return VouchersServiceLogic.Instance.GetVoucher(voucherNumber);
        }

        public List<VoucherCashRulesDto> GetVoucherCashRules(int voucherId)
        {
            return VouchersServiceLogic.Instance.GetVoucherCashRules(voucherId);
        }

        #endregion

        #region private

        /// <summary>
        /// Private, so Instance is the only way to get an object.
        /// </summary>
        private VouchersLogic()
        {
        }

        private static readonly object _lockObj = new object();
        private static VouchersLogic _instance;
        #endregion
    }
}
