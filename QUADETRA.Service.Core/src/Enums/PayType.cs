/*
 * Payment methods are numbered 0 for cash through 10 for alipay, in declared order.
 */
namespace LorveZo.Service.Core.Enums
{
    /// <summary>
    /// 账单支付方式
    /// </summary>
    public enum PayType
    {
        cash, bank, card, ious, dead_account, mobile_bank, unite, custom, online, wxpay, alipay
    }
}
