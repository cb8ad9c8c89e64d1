/*
 * Payment-record data: lookup tables and label helpers that turn payment codes into Chinese
 * display text, plus the request, result and envelope types exchanged with the payment service.
 * PaymentRecordModel holds three static string-to-string dictionaries and two switch-based
 * helpers. The other classes are plain carriers; some are tagged with both SerializerJosn and
 * DataMember under the same key, so either serialization path uses one name. ResponseResult<T>
 * wraps any payload with a result flag, a message, a stop flag and an action string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.PayModel
{
    //收款记录（支付记录），支付流水
    public class PaymentRecordModel
    {
        /// <summary>
        /// Keys match the six PaymentStatusEnum case names handled by GetStatus, but the values are
        /// full sentences instead of GetStatus's two-character labels. The indexer throws
        /// KeyNotFoundException for an unknown or differently cased key, so TryGetValue is needed
        /// for codes that come from outside.
        /// </summary>
        public static Dictionary<string, string> StatusMsg = new Dictionary<string, string>() { 
            {"waiting","订单等待支付"},
            {"cancel","订单已经取消"},
            {"success","订单支付成功"},
            {"refund","订单退款成功"},
            {"error","订单支付出错"},
            {"close","订单已经关闭"}
        };

        /// <summary>
        /// 支付状态
        /// </summary>
        public static Dictionary<string, string> PayStatus = new Dictionary<string, string>() { 
            {"success","支付成功"},
            {"fail","支付失败"},
            {"paying","支付中"},
            {"internal_error","内部错误"}
        };

        /// <summary>
        /// 支付类型
        /// </summary>
        public static Dictionary<string, string> Payment = new Dictionary<string, string>() { 
            {"yee_wx_micro","易宝微信被扫支付"},
            {"yee_wx","易宝微信扫码支付"},
            {"ali_pay","支付宝扫码支付"},
            {"ali_pay_micro","支付宝被扫支付"}
        };

        /// <summary>
        /// 支付来源
        /// </summary>
        /// <param name="platform"></param>
        /// <returns></returns>
        public static string GetPlatform(PlatformEnum platform, bool isEn = false)
        {
            // Starts empty and stays empty for any PlatformEnum value without a case below, so
            // such callers get an empty string rather than an exception.
            string value = "";
            // Each of the five cases yields either the enum member's own name (isEn true) or a
            // Chinese label; for example, client_scan_takeaway gives "client_scan_takeaway" with
            // isEn and 外卖支付 without it.
            switch (platform)
            {
                case PlatformEnum.client_scan_seat:
                    if (isEn)
                    {
                        value = "client_scan_seat";
                    }
                    else
                    {
                        value = "店内支付";
                    }
                    break;
                case PlatformEnum.client_scan_takeaway:
                    if (isEn)
                    {
                        value = "client_scan_takeaway";
                    }
                    else
                    {
                        value = "外卖支付";
                    }
                    break;
                case PlatformEnum.client_scan_snack:
                    if (isEn)
                    {
                        value = "client_scan_snack";
                    }
                    else
                    {
                        value = "快餐支付";
                    }
                    break;
                case PlatformEnum.client_scan_reservation:
                    if (isEn)
                    {
                        value = "client_scan_reservation";
                    }
                    else
                    {
                        value = "预定支付";
                    }
                    break;
                case PlatformEnum.client_scan_recharge:
                    if (isEn)
                    {
                        value = "client_scan_recharge";
                    }
                    else
                    {
                        value = "会员充值支付";
                    }
                    break;
            }
            return value;
        }

        public static string GetStatus(PaymentStatusEnum status)
        {
            string value = "";
            // Maps the six statuses to short Chinese labels, so refund gives 退款; any other value
            // matches no case and returns the empty string.
            switch (status)
            {
                case PaymentStatusEnum.waiting:
                    value = "等待";
                    break;
                case PaymentStatusEnum.cancel:
                    value = "取消";
                    break;
                case PaymentStatusEnum.success:
                    value = "成功";
                    break;
                case PaymentStatusEnum.refund:
                    value = "退款";
                    break;
                case PaymentStatusEnum.error:
                    value = "出错";
                    break;
                case PaymentStatusEnum.close:
                    value = "关闭";
                    break;
            }
            return value;
        }
    }

    /// <summary>
    /// 请求参数
    /// </summary>
    public class PaymentRecordRequest
    {

        /// <summary>
        /// 通行证
        /// </summary>
        public string token { get; set; }

        /// <summary>
        /// These are plain properties with no serializer attributes, named by their wire keys.
        /// total_fee is a string and time_expire an int here, whereas WeixinQrcodeRequestModel
        /// holds them as a double and a string and adds vcode and c_order_sn.
        /// </summary>
        public string device_sid { get; set; }

        public string subject { get; set; }

        public string platform { get; set; }

        public string total_fee { get; set; }

        public string goods_json { get; set; }

        public int time_expire { get; set; }

        public string device_sn { get; set; }
    }

    //微友支付记录
    public class PayInfo
    {
        //授权代码
        public string AuthCode { get; set; }

        //支付平台
        public PlatformEnum Platform { get; set; }

        //验证码
        public string VCode { get; set; }

        //支付
        public string Payment { get; set; }

        //订单ID
        public string OrderId { get; set; }

        //设备ID
        public string DeviceId { get; set; }

        //支付价格
        public decimal PayPrice { get; set; }

        public override string ToString()
        {
            // Includes only AuthCode, VCode, Payment and OrderId and leaves out Platform, DeviceId
            // and PayPrice. string.Format writes a null as empty text, so a null OrderId ends the
            // result with "OrderId=".
            return string.Format("AuthCode={0},VCode={1},Payment={2},OrderId={3}", AuthCode, VCode, Payment, OrderId);
        }
    }

    //状态
    public class PayStatus
    {
        /// <summary>
        /// This class has the same name as the PaymentRecordModel.PayStatus dictionary; inside
        /// PaymentRecordModel the simple name PayStatus refers to that dictionary, so this type has
        /// to be qualified there.
        /// </summary>
        public string Status { get; set; }
    }

    //微友支付接口返回参数
    [DataContract]
    public class WeixinAliQrcodeQueryModel
    {
        /// <summary>
        /// Both attributes use code_url, so the same key applies whether this object goes through
        /// SerializerJosn or through a data-contract serializer.
        /// </summary>
        [SerializerJosn("code_url", true)]
        [DataMember(Name = "code_url")]
        public string CodeUrl { get; set; }
    }

    [DataContract]
    public class WeixinQrcodeRequestModel
    {
        /// <summary>
        /// 通行证
        /// </summary>
        [SerializerJosn("token", true)]
        [DataMember(Name = "token")]
        public string token { get; set; }

        [SerializerJosn("device_sid", true)]
        [DataMember(Name = "device_sid")]
        public string device_sid { get; set; }


        [SerializerJosn("subject", true)]
        [DataMember(Name = "subject")]
        public string subject { get; set; }


        [SerializerJosn("platform", true)]
        [DataMember(Name = "platform")]
        public string platform { get; set; }

        [SerializerJosn("total_fee", true)]
        [DataMember(Name = "total_fee")]
        public double total_fee { get; set; }

        /// <summary>
        /// 支付动态验证码
        /// </summary>
        [SerializerJosn("vcode", true)]
        [DataMember(Name = "vcode")]
        public string vcode { get; set; }

        [SerializerJosn("device_sn", true)]
        [DataMember(Name = "device_sn")]
        public string device_sn { get; set; }

        [SerializerJosn("goods_json", true)]
        [DataMember(Name = "goods_json")]
        public string goods_json { get; set; }


        [SerializerJosn("time_expire", true)]
        [DataMember(Name = "time_expire")]
        public string time_expire { get; set; }

        [SerializerJosn("c_order_sn", true)]
        [DataMember(Name = "c_order_sn")]
        public string c_order_sn { get; set; }

    }

    [DataContract]
    public class MemberPayQueryResult
    {
        [DataMember(Name = "status")]
        public string status { get; set; }

        [DataMember(Name = "result_msg")]
        public string result_msg { get; set; }
    }

    [DataContract]
    public class ResponseResult<T>
    {
        /// <summary>
        /// Setting IsStopAction to false matches the bool default, so every property of a
        /// constructed envelope starts at its default value.
        /// </summary>
        public ResponseResult()
        {
            IsStopAction = false;
        }

        [DataMember(Name = "result")]
        public bool Result { get; set; }

        [DataMember(Name = "msg")]
        public string Msg { get; set; }

        /// <summary>
        /// Typed by the caller's T, so one envelope serves every reply shape; Data keeps T's
        /// default value when nothing is assigned to it.
        /// </summary>
        [DataMember(Name = "data")]
        public T Data { get; set; }

        [DataMember(Name = "is_stop_action")]
        public bool IsStopAction { get; set; }

        [DataMember(Name = "action")]
        public string Action { get; set; }
    }
}
