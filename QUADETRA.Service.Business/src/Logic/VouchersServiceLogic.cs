/*
 * Reads the data used to redeem a voucher: the voucher order and the voucher itself by voucher
 * number, and the cash deduction rules by voucher id. Each comes from a separate service from
 * ServiceFactory.Intance, behind a lazily created shared instance. Two methods take the voucher
 * number string and one takes the integer voucher id.
 */
using System.Collections.Generic;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Business.Logic
{
    public class VouchersServiceLogic
    {
        private static readonly object _lockObj = new object();

        private static VouchersServiceLogic _instance = null;

        private VouchersServiceLogic() { }

        /// <summary>
        /// 当前类的实例
        /// </summary>
        public static VouchersServiceLogic Instance
        {
            get
            {
                // Locking on every read makes first calls that run at the same time share one
                // instance.
                lock (_lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new VouchersServiceLogic();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// 获取代金券订单信息
        /// </summary>
        /// <param name="voucherNumber">代金券号</param>
        /// <returns></returns>
        public VoucherOrdersDto GetVoucherOrder(string voucherNumber)
        {
            // The voucher number is handed over as given, so an empty or unknown number is handled
            // by GetVoucherOrder.
            return ServiceFactory.Intance.VoucherOrdersServiceObj.GetVoucherOrder(voucherNumber);
        }

        /// <summary>
        /// 获取代金券信息
        /// </summary>
        /// <param name="voucherNumber">代金券号</param>
        /// <returns></returns>
        public VouchersDto GetVoucher(string voucherNumber)
        {
            return ServiceFactory.Intance.VouchersServiceObj.GetVoucher(voucherNumber);
        }

        /// <summary>
        /// 获取代金券抵扣条件
        /// </summary>
        /// <param name="voucherId">代金券ID</param>
        /// <returns></returns>
        public List<VoucherCashRulesDto> GetVoucherCashRules(int voucherId)
        {
            // The rules come back as a list because one voucher id can map to more than one rule,
            // and the list from GetVoucherCashRules is returned unchanged.
            return ServiceFactory.Intance.VoucherCashRulesServiceObj.GetVoucherCashRules(voucherId);
        }
    }
}
