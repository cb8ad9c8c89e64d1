namespace LorveZo.DataTransportObject.PayModel
{
    /// <summary>
    /// No explicit values, so the numbers run from 0 in declared order; inserting a member shifts
    /// every later one.
    /// </summary>
    public enum PaymentStatusEnum
    {
        waiting, //排队中
        cancel, //已取消
        success, //已成功
        refund, //已退款
        error, //失败
        close //关闭
    }
    /// <summary>
    /// Names match server keys, so keep their spelling exactly.
    /// </summary>
    public enum PlatformEnum
    {
        client_scan_seat, //扫码点菜
        client_scan_takeaway, //微信外卖
        client_scan_snack, //微信小吃
        client_scan_reservation, //预定订座
        client_scan_recharge, //付费充值会员
        // 刷卡支付的平台
        XcsWx,
        XcWx,
        XcZfb,
        TjWx,
        TjZfb,
        // 易宝支付
        Yeepay
    }
}
