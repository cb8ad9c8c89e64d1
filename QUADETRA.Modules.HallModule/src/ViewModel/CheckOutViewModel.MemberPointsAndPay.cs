/*
 * Settles the member side of a checkout: redeeming points against the bill and debiting the
 * member's stored balance, plus working out the points a payment earns. Both payment flows
 * generate a payment vcode and write a "waiting" payment record holding the serialized request.
 * Each then calls the remote checkout service and updates that record, by the same vcode, to
 * success, cancel or error. When the first reply does not settle the outcome and a WorkMan
 * connection can be made, the flow polls the remote service by vcode before deciding. Failed or
 * cancelled flows reset the checkout UI, and MemberPay uses ConsumeGainPoints to fill the points
 * field it sends.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Media.Animation;
using AutoMapper;
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.Member;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.WpfClient.Business;
using MiviDor.Client;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.Service.Core.Dto;

using JsonConvertTool = LorveZo.Tool.JsonConvertTool;
namespace WpfClient.Modules.HallModule.ViewModel
{
    /// <remarks>
    /// 描述：结账类 
    /// </remarks>
    public sealed partial class CheckOutViewModel : ScViewModelBase, IDisposable
    {
        #region "积分抵扣"

        /// <summary>
        /// Returns true only when the point redemption is confirmed, either by the first reply or
        /// by the follow-up query; every false return has already reset the UI through
        /// CheckoutExceUIRefresh.
        /// </summary>
        private bool MemberPointDiscount(CalculateReturn retDatas, ref MemberBriefInfo pointDiscountReturn)
        {
            string prompt = "";
            // This vcode ties together the payment record, the remote request, the follow-up query
            // and every status update below.
            string paymentVcode = OrderService.GenerateVcode();
            // int.Parse throws if the member Id is not numeric, and that happens before any
            // payment record is written.
            PointDiscountModel pointDiscountModel = new PointDiscountModel()
            {
                Token = SystemValue.Token,
                DeviceSid = ConfigManager.Instance.Config.GUID,
                PaymentVcode = paymentVcode,
                MemberId = int.Parse(RespondCheckOutDTOViewModel.Member.Id),
                UsePoint = retDatas.CheckoutDatas.PointCostCount,
                DiscountAmount = retDatas.CheckoutDatas.PointDiscount,
                OrderVcode = retDatas.COrder.Vcode.ToString(),
                Sn = retDatas.COrder.Sn.ToString(),
                StaffId = SystemValue.LoginAdminerId,
                DebugTest = 0,
                SkipCheck = 1
            };
            // This Newtonsoft output is only stored in the payment record's Request; the request
            // actually sent is built separately below.
            string pointDiscountJson = Newtonsoft.Json.JsonConvert.SerializeObject(pointDiscountModel);

            // The record is written as "waiting" before the remote call, so each later status
            // update refers to a record that already holds the request.
            CommonServices.AddPaymentRecord(new PaymentRecordDto()
            {
                Cashier_id = SystemValue.LoginAdminerId,
                Device_sid = ConfigManager.Instance.Config.GUID,
                Platform = "client_member_pay",
                Platform_id = retDatas.COrder.Id,
                Vcode = paymentVcode,
                Status = "waiting",
                Total_fee = retDatas.CheckoutDatas.YingShouAfterRound.ToString(),
                Created = 0,
                Updated = 0,
                Payment = "point_pay",
                Request = pointDiscountJson,
                Response = "",
                Action = 0
            });

            string certificateCode;
            // The remote call receives the string from SingleJsonConvertHelper, not the Newtonsoft
            // string stored above.
            string questForPointDiscountJson = JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToString<PointDiscountModel>(pointDiscountModel);
            PointUseStatuses memberPointDiscountStatuses = PointUseStatuses.PointUseFailed;
            // pointDiscountReturn is overwritten with whatever the service returns, whatever the
            // status turns out to be.
            pointDiscountReturn = CheckoutRemoteService.MemberPointDiscount(questForPointDiscountJson, out memberPointDiscountStatuses, out prompt, out certificateCode);

            // Success and cancel settle the flow at once; any other status falls through to the
            // follow-up query or the error path.
            if (memberPointDiscountStatuses == PointUseStatuses.PointUseSuccess)
            {
                CommonServices.UpdatePaymentResponseAndStatus(paymentVcode, "", certificateCode.ToString(), "success", "");
                return true;
            }
            else if (memberPointDiscountStatuses == PointUseStatuses.PointUseCancel)
            {
                CommonServices.UpdatePaymentResponseAndStatus(paymentVcode, "", certificateCode.ToString(), "cancel", "");
                CheckoutExceUIRefresh();         //恢复界面
                return false;
            }

            // The follow-up query is only attempted when a WorkMan connection succeeds; otherwise
            // the record is marked error straight away.
            if (WorkerManClient.Instance.ConnectToWorkMan())
            {
                MemberAffairModel affairReturn = new MemberAffairModel()
                {
                    DeviceSid = ConfigManager.Instance.Config.GUID,
                    Token = SystemValue.Token,
                    Vcode = paymentVcode
                };
                string affairJsonString = JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToString<MemberAffairModel>(affairReturn);

                //调轮询接口
                PointUseStatuses pointUseStatuses = PointUseStatuses.PointUseFailed;
                string strOut = "";


                // Polls the outcome of the redemption by vcode with a timeout argument of 5000;
                // strOut is not used afterwards.
                CheckoutRemoteService.MemberPayPointUseQuery_New(affairJsonString, out pointUseStatuses, out strOut, 5000);

                if (pointUseStatuses == PointUseStatuses.PointUseSuccess)
                {
                    CommonServices.UpdatePaymentResponseAndStatus(paymentVcode, "", certificateCode.ToString(), "success", "");
                    return true;
                }
                else if (pointUseStatuses == PointUseStatuses.PointUseCancel)
                {
                    CommonServices.UpdatePaymentResponseAndStatus(paymentVcode, "", certificateCode.ToString(), "cancel", "");
                    CheckoutExceUIRefresh();         //恢复界面
                    return false;
                }
                else
                {
                    // Any query status other than success or cancel is recorded as error, and a
                    // network-failure message is shown before the UI is reset.
                    CommonServices.UpdatePaymentResponseAndStatus(paymentVcode, "", certificateCode.ToString(), "error", "");
                    HttpBaseHelper.Instance.ShowMessage("积分抵扣失败，请检查网络", "提示");
                    CheckoutExceUIRefresh();
                    return false;
                }
            }
            else
            {
                // The status and certificate arguments are passed in the same order as every
                // other call.
                CommonServices.UpdatePaymentResponseAndStatus(paymentVcode, "", certificateCode.ToString(), "error", "");
                HttpBaseHelper.Instance.ShowMessage("积分抵扣失败，请检查网络", "提示");
                CheckoutExceUIRefresh();
                return false;
            }

        }
        #endregion

        #region  "获取计算积分"

        /// <summary>
        /// 获取计算积分
        /// </summary>
        /// <param name="consumeAcount"></param>
        /// <param name="level_id"></param>
        private int ConsumeGainPoints(decimal consumeAcount, int level_id)
        {
            // Stays 0 when the consume setting is missing or disabled, or when the rate in effect
            // is not positive.
            int resultPoints = 0;

            PointSettingDto consumePointSettingDto = PointSettingLogic.Instance.GetConsumePointSetting();

            if (consumePointSettingDto != null && consumePointSettingDto.Enabled == 1)
            {
                // The global rate is the default; with Base_level 1 it is replaced by the member
                // level's rate, but only if that level has a setting, otherwise the global rate
                // stays.
                int rate = consumePointSettingDto.Rate; //获取积分比率 exm 30 rmb = 1 points
                if (consumePointSettingDto.Base_level == 1)//1.根据会员等级计算比例
                {
                    MemberLevelPointDto memLevelPoint = MemberLogic.Instance.GetMemLevelPointSet(level_id);
                    if (memLevelPoint != null)
                    {
                        rate = memLevelPoint.Rate;
                    }
                }
                if (rate > 0)
                {
                    // The cast applies before the division, so the fraction is dropped first and
                    // integer division then rounds down: 95.80 with rate 30 gives 95 / 30 = 3
                    // points.
                    resultPoints = (int)consumeAcount / rate;
                }
            }
            return resultPoints;
        }

        #endregion

        #region  "会员扣款"
        /// <summary>
        /// 会员扣款
        /// </summary>
        /// <param name="retDatas"></param>
        /// <param name="memPayAmount"></param>
        /// <param name="memPayReturn"></param>
        /// <returns></returns>
        private bool MemberPay(CalculateReturn retDatas, decimal memPayAmount, ref MemberBriefInfo memPayReturn, ref string paymentVcode)
        {
            // Filled by the remote MemberPay call and used as the message text when the payment is
            // refused or the connection fails.
            string prompt = ""; //记录提示消息
            // Assigned to the ref parameter first, so the caller receives this vcode on every
            // return, whether the payment succeeded or not.
            paymentVcode = OrderService.GenerateVcode();//数据排完一个VCODE
            // The points earned are calculated from the amount debited here, not from the whole
            // bill, using the member's level for the rate.
            int points = ConsumeGainPoints(memPayAmount, retDatas.MemInfo.Member_level_id);//生成会员积分

            // Amount, OrderRealPrice and OrderFinalPrice all carry memPayAmount, while UsePoint
            // and DiscountAmount repeat the checkout's point redemption figures.
            MemberPayModel memberPayModel = new MemberPayModel()
            {
                Token = SystemValue.Token,
                DeviceSid = ConfigManager.Instance.Config.GUID,
                PaymentVcode = paymentVcode,
                MemberId = int.Parse(RespondCheckOutDTOViewModel.Member.Id),
                VoucherNumber = 0,
                UsePoint = retDatas.CheckoutDatas.PointCostCount,
                DiscountAmount = retDatas.CheckoutDatas.PointDiscount,
                Point = points,
                OrderVcode = retDatas.COrder.Vcode.ToString(),
                Amount = memPayAmount,
                OrderType = retDatas.COrder.Order_type,
                Sn = retDatas.COrder.Sn.ToString(),
                OrderRealPrice = memPayAmount,//实际扣除余额
                OrderFinalPrice = memPayAmount,//账单实际金额
                StaffId = SystemValue.LoginAdminerId,
                DebugTest = 0,
                SkipCheck = 1
            };
            string memberPayJson = Newtonsoft.Json.JsonConvert.SerializeObject(memberPayModel);

            #region 生成支付记录

            // Recorded as "card_pay"; Total_fee is the checkout's rounded receivable, not
            // memPayAmount.
            CommonServices.AddPaymentRecord(new PaymentRecordDto()
            {
                Cashier_id = SystemValue.LoginAdminerId,
                Device_sid = ConfigManager.Instance.Config.GUID,
                Platform = "client_member_pay",
                Platform_id = retDatas.COrder.Id,
                Vcode = paymentVcode,
                Status = "waiting",
                Total_fee = retDatas.CheckoutDatas.YingShouAfterRound.ToString(),
                Created = 0,
                Updated = 0,
                Payment = "card_pay",
                Request = memberPayJson,
                Response = "",
                Action = 0
            });
            #endregion

            string strCertificateCode;
            string questForMemberPayJson = JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToString<MemberPayModel>(memberPayModel);
            MemberPayStatuses memberPayStatuses = MemberPayStatuses.PayFailed;
            // memPayReturn is overwritten with the service's return value regardless of the
            // status.
            memPayReturn = CheckoutRemoteService.MemberPay(questForMemberPayJson, out memberPayStatuses, out prompt, out strCertificateCode);

            // Only PayFailed leads to the follow-up query; PayOk settles as success, and any other
            // status is recorded as cancel with the service's prompt shown.
            if (memberPayStatuses == MemberPayStatuses.PayFailed)
            {
                if (WorkerManClient.Instance.ConnectToWorkMan())
                {
                    MemberAffairModel replyReturn = new MemberAffairModel()
                    {
                        DeviceSid = ConfigManager.Instance.Config.GUID,
                        Token = SystemValue.Token,
                        Vcode = paymentVcode
                    };
                    string replyJsonString = JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToString<MemberAffairModel>(replyReturn);

                    MemberPayQueryStatuses memberPayQueryStatuses = MemberPayQueryStatuses.PayFailed;
                    string memberPayQueryOut;
                    // Queries the payment by vcode with a timeout argument of 10000; unlike the
                    // point flow, every status update here also passes the request string that was
                    // sent.
                    CheckoutRemoteService.MemberPayQuery(replyJsonString, out memberPayQueryStatuses, out memberPayQueryOut, 10000);

                    if (memberPayQueryStatuses == MemberPayQueryStatuses.PayFailed)
                    {
                        // The query's own output text is shown as the failure message, then the
                        // record is marked error and the snack-card flag, tip message and region
                        // view are reset.
                        HttpBaseHelper.Instance.ShowMessage(memberPayQueryOut, "提示");//扣款失败
                        CommonServices.UpdatePaymentResponseAndStatus(paymentVcode, questForMemberPayJson, strCertificateCode.ToString(), "error", "");
                        isSnackCardCheckout = false;
                        ClearTipMessage(true);
                        CloseRegionView();                //恢复界面
                        return false;
                    }
                    else if (memberPayQueryStatuses == MemberPayQueryStatuses.PayOk)
                    {
                        CommonServices.UpdatePaymentResponseAndStatus(paymentVcode, questForMemberPayJson, strCertificateCode.ToString(), "success", "");
                        return true;
                    }
                    else
                    {
                        // Any query status other than PayFailed or PayOk is treated as a cancel,
                        // with a fixed failure message.
                        HttpBaseHelper.Instance.ShowMessage("会员扣款失败", "提示");
                        CommonServices.UpdatePaymentResponseAndStatus(paymentVcode, questForMemberPayJson, strCertificateCode.ToString(), "cancel", "");
                        isSnackCardCheckout = false;
                        ClearTipMessage(true);
                        CloseRegionView();                //恢复界面
                        return false;
                    }
                }
                else
                {
                    // Without a WorkMan connection the service's prompt is shown, or a fixed
                    // network-error text when the prompt is null or empty.
                    HttpBaseHelper.Instance.ShowMessage(string.Format("会员扣款失败: {0}", string.IsNullOrEmpty(prompt) ? "网络异常" : prompt), "提示");
                    CommonServices.UpdatePaymentResponseAndStatus(paymentVcode, questForMemberPayJson, strCertificateCode.ToString(), "error", "");
                    isSnackCardCheckout = false;
                    ClearTipMessage(true);
                    CloseRegionView();                //恢复界面
                    return false;

                }
            }
            else if (memberPayStatuses == MemberPayStatuses.PayOk)
            {
                CommonServices.UpdatePaymentResponseAndStatus(paymentVcode, questForMemberPayJson, strCertificateCode.ToString(), "success", "");
                return true;
            }
            else
            {
                // The service's prompt is shown as given, then the record is marked cancel and the
                // UI is reset as in the other failure paths.
                HttpBaseHelper.Instance.ShowMessage(prompt, "提示");
                CommonServices.UpdatePaymentResponseAndStatus(paymentVcode, questForMemberPayJson, strCertificateCode.ToString(), "cancel", "");
                isSnackCardCheckout = false;
                ClearTipMessage(true);
                CloseRegionView();                //恢复界面
                return false;

            }

        }
        #endregion
    }
}
