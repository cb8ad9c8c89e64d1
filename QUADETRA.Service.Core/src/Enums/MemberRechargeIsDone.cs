namespace LorveZo.Service.Core.Enums
{
    /// <summary>
    /// 会员充值记录的完成状态（Is_done）：0 未完成，1 已完成，2 现金充值未打印
    /// </summary>
    public enum MemberRechargeIsDone
    {
        False = 0,
        True = 1,
        CashRechargePrintNo = 2
    }
}
