/*
 * Two password edit modes: staff is 0 and self is 1, by declared order.
 */
namespace LorveZo.Service.Core.Enums
{
    public enum MemberPwdEditType
    {
        staff, self
    }
}
