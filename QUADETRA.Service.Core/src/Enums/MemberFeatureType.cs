/*
 * Member feature codes are numbered from 0 in declared order, so inserting or reordering names
 * changes the stored numbers.
 */
namespace LorveZo.Service.Core.Enums
{
    public enum MemberFeatureType
    {
        tjhy, bjhy, hycz, kcye, fsdx, zjjf, kcjf, djbg, jlck, hyck, yshy, hydr, mmsz, djsz, szdjgz, szjfgz, tcsz, xghymm, jyhy, zxhy, xfjl, jb
    }
}
