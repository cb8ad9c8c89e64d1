/*
 * Handles member cash top-ups and passes payment-record bookkeeping on to services from
 * ServiceFactory.Intance. MemberCashRecharge drives the main flow: it checks the request, loads
 * the local member, and inserts a pending recharge record through InsertMemberRechargeRecord. It
 * then posts the top-up to the cloud through RequestMemberRechargeCashServer and copies the
 * balances from the cloud reply onto the local member row. All of this runs inside a new
 * transaction scope that completes only when the cloud call succeeds. The other public methods are
 * each a single call to the payment-record, scan-record or recharge-record service.
 */
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using LorveZo.Service.Core;
using LorveZo.Service.Core.BaseDto;
using LorveZo.Service.Core.CloudServiceDto;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Enums;
using LorveZo.Service.Core.Helpers;
using LorveZo.Service.Repository;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.WpfClient.Transport.ClientService;

namespace LorveZo.Service.Business.Logic
{
    public class PayServiceLogic
    {
        /// <summary>
        /// 现金支付会员充值（调用非打印机支付接口）
        /// </summary>
        /// <param name="rechargeCond">现金充值类</param>
        /// <returns>Base会话类</returns>
        public BaseDto<bool> MemberCashRecharge(BaseCondDto<MemberRechargeCondDto> rechargeCond)
        {
            var result = new BaseDto<bool>();
            try
            {
                // A missing request or parameter, a member id of zero or less, or an amount of
                // zero or less returns the new result untouched, before any transaction or
                // database work. For example, Value 0 with MemberId 5 contacts neither the
                // database nor the cloud.
                if (rechargeCond == null || rechargeCond.Param == null || rechargeCond.Param.MemberId <= 0 || rechargeCond.Param.Value <= 0)
                {
                    return result;
                }
                // RequiresNew opens a transaction of its own even when the caller already has one.
                // Any exception thrown before Complete leaves the scope uncompleted, so the
                // transaction is rolled back when the scope is disposed.
                using (var payScope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    //直接修改内存中的值，免得更新两次数据库
                    BaseDto<MemberRechargeRecordDto> memberRechargeRecord = null;

                    // Only the local database is searched. A member known to the cloud but not yet
                    // synced ends the recharge with an exception below, before any cloud request
                    // is made.
                    var member = ServiceFactory.Intance.MemberServiceObj.Repository.Query(q => q.Id == rechargeCond.Param.MemberId).FirstOrDefault();

                    if (member != null)
                    {
                        //insert memberRechargeRecord
                        memberRechargeRecord = InsertMemberRechargeRecord(new MemberRechargeRecordDto()
                        {
                            Member_id = member.Id,
                            Staff_id = rechargeCond.Param.StaffId,
                            Pay_type = LorveZo.Service.Core.Enums.PayType.cash.ToString(),
                            Is_done = (int)MemberRechargeIsDone.CashRechargePrintNo,
                            Custom_id = 0,
                            Value = (decimal)rechargeCond.Param.Value,
                            Created = (int)Util.ConvertDateTimeInt(System.DateTime.Now)
                        });
                        // The record is written first with Is_done set to CashRechargePrintNo and
                        // Value copied from the request, for example 100 for a 100 top-up. A
                        // failed insert throws, so the cloud is never asked to add money that has
                        // no local record.
                        if (!memberRechargeRecord.IsSuccess)
                        {
                            throw new System.Exception("现金充值时，插入充值记录出错");
                        }
                    }
                    else
                    {
                        throw new System.Exception("本地该会员不存在，请从云端同步该会员信息");
                    }

                    //request member recharge cash server
                    var memberRechargeCloud = RequestMemberRechargeCashServer(rechargeCond);

                    // A null reply and a reply with result false both count as a cloud failure,
                    // which throws and leaves the scope uncompleted.
                    if (memberRechargeCloud != null && memberRechargeCloud.result)//成功时
                    {
                        result.IsSuccess = true;
                        result.Result = true;
                        result.Message = memberRechargeCloud.msg;

                        // Balances are taken from the cloud reply rather than added locally, so
                        // the cloud stays the source of truth; since the cloud has already applied
                        // the top-up, a local failure here is logged and the recharge record is kept.
                        try
                        {
                            member.Account_amount = decimal.Parse(memberRechargeCloud.data.CMember.account_amount);
                            member.Count_amount = decimal.Parse(memberRechargeCloud.data.CMember.count_amount);
                            member.Count_point = int.Parse(memberRechargeCloud.data.CMember.count_point);
                            member.Total_point = int.Parse(memberRechargeCloud.data.CMember.total_point);

                            // Update runs only after all four fields parse. If, say, count_point
                            // cannot be parsed as an int, the earlier assignments stay on the
                            // in-memory member object and the stored row is not changed.
                            ServiceFactory.Intance.MemberServiceObj.Repository.Update(member, key => key.Id);

                            if (memberRechargeRecord != null)
                            {
                                if (memberRechargeRecord.IsSuccess)
                                {
                                    memberRechargeRecord.Result.Is_done = (int)MemberRechargeIsDone.True;
                                    memberRechargeRecord.Result.Balance = decimal.Parse(memberRechargeCloud.data.CMember.account_amount);//余额
                                }
                            }
                        }
                        catch (System.Exception ex)
                        {
                            LogHelper.Instance.LogError("云端会员充值成功，本地会员更新错误", ex);
                        }
                    }
                    else
                    {
                        throw new System.Exception("从云服务会员充值错误");
                    }
                    // Complete is reached only after a successful cloud reply, whether or not the
                    // local balance copy above succeeded.
                    payScope.Complete();
                }
            }
            catch (System.Exception ex)
            {
                // Every other failure, local or cloud, ends here; the exception is logged and the caller
                // only sees IsSuccess false.
                result.IsSuccess = false;
                result.Result = false;
                LogHelper.Instance.LogError("会员充值扣款错误", ex);
            }
            return result;
        }

        /// <summary>
        /// 记录异常操作记录
        /// </summary>
        /// <param name="paymentAliwxRechargeDto"></param>
        /// <returns></returns>
        public BaseDto<int> InsertExceptionPayRecord(PaymentAliwxRechargeDto paymentAliwxRechargeDto)
        {
            return ServiceFactory.Intance.PaymentAliwxRechargeServiceObj.InsertPaymentAliwxRecharge(paymentAliwxRechargeDto);
        }

        /// <summary>
        /// 会员充值记录表
        /// </summary>
        /// <param name="memberRechargeRecordDto"></param>
        /// <returns></returns>
        public BaseDto<MemberRechargeRecordDto> InsertMemberRechargeRecord(MemberRechargeRecordDto memberRechargeRecordDto)
        {
            return ServiceFactory.Intance.MemberRechargeRecordServiceObj.InsertMemberRechargeRecordReturnObj(memberRechargeRecordDto);
        }


        /// <summary>
        /// 更新会员充值记录表
        /// </summary>
        /// <param name="memberRechargeRecordDto"></param>
        /// <returns></returns>
        public BaseDto<int> UpdateMemberRechargeRecord(MemberRechargeRecordDto memberRechargeRecordDto)
        {
            return ServiceFactory.Intance.MemberRechargeRecordServiceObj.UpdateMemberRechargeRecordEx(memberRechargeRecordDto);
        }

        /// <summary>
        /// 获取支付宝记录
        /// </summary>
        /// <param name="platform"></param>
        /// <param name="platformId"></param>
        /// <returns></returns>
        public BaseDto<PaymentRecordDto> GetPaymentRecord(string platform, int platformId)
        {
            // platform and platformId are passed together as the lookup key, and the BaseDto from
            // QueryPaymentRecord comes back as is.
            return ServiceFactory.Intance.PaymentRecordServiceObj.QueryPaymentRecord(platform, platformId);
        }

        /// <summary>
        /// 更新支付宝状态
        /// </summary>
        /// <param name="platformId"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public BaseDto<bool> UpdatePaymentRecordStatus(int platformId, string status)
        {
            return ServiceFactory.Intance.PaymentRecordServiceObj.UpdatePaymentRecordStatus(platformId, status);
        }

        /// <summary>
        /// 更新扫码记录
        /// </summary>
        /// <param name="vCode"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public BaseDto<bool> UpdatePaymentScanRecordStatus(string vCode, int status)
        {
            return ServiceFactory.Intance.PaymentAliwxRechargeServiceObj.UpdatePaymentScanRecordStatus(vCode, status);
        }

        /// <summary>
        /// 会员充值云服务（现金変動）
        /// </summary>
        /// <returns></returns>
        BaseCSDto<MemberRechargeCSDto> RequestMemberRechargeCashServer(BaseCondDto<MemberRechargeCondDto> rechargeCond)
        {
            BaseCSDto<MemberRechargeCSDto> dto = null;
            try
            {
                // Every field is sent as a string form value. Only Mark is URL-encoded before it
                // is added, and StaffId is turned into text through Convert.ToString.
                Dictionary<string, string> httpDic = new Dictionary<string, string>();
                //token
                httpDic.Add("token", rechargeCond.Token);
                //设备号
                httpDic.Add("device_sid", rechargeCond.DeviceId);
                //充值金额
                httpDic.Add("value", rechargeCond.Param.Value.ToString());
                //备注
                httpDic.Add("mark", Util.UrlEncode(rechargeCond.Param.Mark));
                //会员卡号
                httpDic.Add("member_id", rechargeCond.Param.MemberId.ToString());
                //充值金额类型（Cash-现金,BankCard-银行卡,Wxpay-微信,Alipay-支付宝）
                httpDic.Add("pay_type", rechargeCond.Param.PayType);
                //来源（暂时是门店消费）
                httpDic.Add("from", rechargeCond.Param.From);
                httpDic.Add("staff_id", System.Convert.ToString(rechargeCond.Param.StaffId));

                string api = GlobalConfig.Instance.MemberRechargeApi;
                var resultHttp = HttpHelper.GetResponseString(
                    HttpHelper.CreatePostHttpResponse(api, httpDic, null));
                // The raw reply is logged before it is deserialised, so a body that fails to parse
                // still appears in the system log.
                LogHelper.Instance.LogSysInfo("云端会员现金充值：" + resultHttp);
                dto = JsonHelper.JsonDeserialize<BaseCSDto<MemberRechargeCSDto>>(resultHttp);
            }
            catch (System.Exception ex)
            {
                LogHelper.Instance.LogError("从云服务会员充值错误", ex);
                // Network and parse errors are logged here and thrown again. MemberCashRecharge's
                // outer catch then logs them too and leaves its transaction scope uncompleted.
                throw ex;
            }
            // Whatever JsonDeserialize yields is returned as is, and MemberCashRecharge treats a
            // null return as a cloud failure.
            return dto;
        }
    }
}
