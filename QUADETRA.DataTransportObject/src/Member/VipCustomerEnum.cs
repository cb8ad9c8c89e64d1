namespace LorveZo.DataTransportObject.Member
{
    /// <summary>
    /// Zero is Unknown, so a default-initialised field reads as Unknown rather than as success.
    /// </summary>
    public enum PointUseStatuses
    {
    	//未知，无效
        Unknown = 0,
        //消费成功
        PointUseSuccess = 1,
        //消费失败
        PointUseFailed = 2,
        // 积分抵现被取消
        PointUseCancel
    }

    /// <summary>
    /// 充值参数状态
    /// </summary>
    public enum MemberPayStatuses
    {
    	//未知，无。
        Unknown = 0,
        //支付成功
        PayOk = 1,
        //支付失败
        PayFailed = 2
    }

    /// <summary>
    /// 充值查询参数状态
    /// </summary>
    public enum MemberPayQueryStatuses
    {
    	//未知未效
        Unknown = 0,
        //支付成功
        PayOk = 1,
        //支付失败
        PayFailed = 2
    }

    /// <summary>
    /// 退款参数状态
    /// </summary>
    public enum RefundStatuses
    {
    	//未知未效
        Unknown = 0,
        //可退款
        RefundOk = 1,
        //不可退款
        RefundFailed = 2
    }

    /// <summary>
    /// Same 0, 1, 2 layout as PushTaskStatuses; keep the two in step if the values are compared or
    /// converted.
    /// </summary>
    public enum RechargeReprintStatuses
    {
        //未知未效
        Unknown = 0,
        PushOk = 1,
        PushFailed = 2,
        //网络异常（尚未得到服务器的答复）
        networkError = 3
    }

    public enum PushTaskStatuses
    {
        //未知未效
        Unknown = 0,
        PushOk = 1,
        PushFailed = 2
    }
}
