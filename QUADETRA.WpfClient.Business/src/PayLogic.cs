/*
 * Wraps payment and recharge service calls for the client. It has no shared instance: each new
 * PayLogic builds its own PayServiceLogic, and every call goes through it. MemberRecharge returns
 * the service reply whole. The other methods reduce the reply to a bool or to its Result, treating
 * a null reply like a failed one and discarding the message.
 */
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.BaseDto;
using LorveZo.Service.Business.Logic;

namespace LorveZo.WpfClient.Business
{
    public class PayLogic
    {
        private PayServiceLogic _payServiceLogic = new PayServiceLogic();

        public PayLogic()
        {
        }

        /// <summary>
        /// 会员充值
        /// </summary>
        /// <param name="rechargeCond"></param>
        /// <returns></returns>
        public Service.Core.Dto.BaseDto<bool> MemberRecharge(BaseCondDto<MemberRechargeCondDto> rechargeCond)
        {
            // MemberRecharge calls the service's MemberCashRecharge and returns the BaseDto<bool>
            // with its message intact.
            return _payServiceLogic.MemberCashRecharge(rechargeCond);
        }

        /// <summary>
        /// 插入支付异常记录
        /// </summary>
        /// <param name="paymentAliwxRechargeDto"></param>
        /// <returns></returns>
        public bool InsertExceptionPayRecord(PaymentAliwxRechargeDto paymentAliwxRechargeDto)
        {
            bool result = false;
            var dtoBase = _payServiceLogic.InsertExceptionPayRecord(paymentAliwxRechargeDto);
            if (dtoBase != null && dtoBase.IsSuccess)
            {
                // Only IsSuccess matters here; the reply's Result is not read.
                result = true;
            }
            return result;
        }



        /// <summary>
        /// 添加会员充值记录
        /// </summary>
        /// <param name="memberRechargeRecordDto"></param>
        /// <returns></returns>
        public MemberRechargeRecordDto InsertMemberRechargeRecord(MemberRechargeRecordDto memberRechargeRecordDto)
        {
            MemberRechargeRecordDto result = null;
            var dtoBase = _payServiceLogic.InsertMemberRechargeRecord(memberRechargeRecordDto);
            // A null reply, a failed reply and a successful reply with a null Result all give
            // null.
            if (dtoBase != null && dtoBase.IsSuccess) result = dtoBase.Result;

            return result;
        }


        /// <summary>
        /// 修改会员充值
        /// </summary>
        /// <param name="memberRechargeRecordDto"></param>
        /// <returns></returns>
        public bool UpdateMemberRechargeRecord(MemberRechargeRecordDto memberRechargeRecordDto)
        {
            bool result = false;
            var dtoBase = _payServiceLogic.UpdateMemberRechargeRecord(memberRechargeRecordDto);
            if (dtoBase != null && dtoBase.IsSuccess) result = true;

            return result;
        }

        /// <summary>
        /// 根据第三方支付订单标识 获取自定义订单记录信息
        /// </summary>
        /// <param name="platform"></param>
        /// <param name="platformId"></param>
        /// <returns></returns>
        public PaymentRecordDto GetPaymentRecord(string platform, int platformId)
        {
            PaymentRecordDto result = null;
            // The record is looked up by the platform string together with the integer platformId;
            // both are passed on unchecked.
            var dtoBase = _payServiceLogic.GetPaymentRecord(platform, platformId);
            if (dtoBase != null && dtoBase.IsSuccess) result = dtoBase.Result;

            return result;
        }


        /// <summary>
        /// 根据PlanformID 更新记录状态
        /// </summary>
        /// <param name="platformId"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public bool UpdatePaymentRecordStatus(int platformId, string status)
        {
            bool result = false;
            // Success is read from IsSuccess alone. The status string is not checked against any
            // set of values here, while the scan-record variant below takes an int status.
            var dtoBase = _payServiceLogic.UpdatePaymentRecordStatus(platformId, status);

            if (dtoBase != null && dtoBase.IsSuccess) result = true;

            return result;
        }

        /// <summary>
        /// 根据订单号 更新记录状态
        /// </summary>
        /// <param name="vCode">订单号</param>
        /// <param name="status">0-待处理，1-成功，2-失败</param>
        /// <returns></returns>
        public bool UpdatePaymentScanRecordStatus(string vCode, int status)
        {
            bool result = false;
            var dtoBase = _payServiceLogic.UpdatePaymentScanRecordStatus(vCode, status);

            if (dtoBase != null && dtoBase.IsSuccess) result = true;

            return result;
        }
    }
}
