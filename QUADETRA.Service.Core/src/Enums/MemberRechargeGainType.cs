/*
 * recharge is 0 and consume is 1; the declared order fixes these values.
 */
namespace LorveZo.Service.Core.Enums
{
    public enum MemberRechargeGainType
    {
        recharge, consume
    }
}
