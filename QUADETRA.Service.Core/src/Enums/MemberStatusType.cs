/*
 * loss is 0 and activate is 1; reordering them would swap the stored values.
 */
namespace LorveZo.Service.Core.Enums
{
    public enum MemberStatusType
    {
        loss, activate
    }
}
