/*
 * Holds the voucher lookup reply: result and Msg give the outcome, and Ret carries the voucher's
 * rule together with the holder's member fields, which are flagged by HasMemberInfo.
 */
namespace LorveZo.DataTransportObject.Coupon
{
    /// <summary>
    /// 电子代金券查询（TicketBinding/getVoucherData）返回结果
    /// </summary>
    public class RespondEVoucher
    {
        public bool result { get; set; }

        public string Msg { get; set; }

        public EVoucherData Ret { get; set; }
    }

    /// <summary>
    /// 代金券的使用规则及持券会员信息
    /// </summary>
    public class EVoucherData
    {
        public EVoucherRule Rule { get; set; }

        public bool HasMemberInfo { get; set; }

        public string MemberId { get; set; }

        public string Sid { get; set; }

        public string Phone { get; set; }

        public string Real_name { get; set; }

        public string Level { get; set; }
    }
}
