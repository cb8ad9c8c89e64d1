/*
 * Process-wide static fields shared across the shell: every reader and writer sees the same
 * values, and the strings start empty rather than null.
 */
namespace LorveZo.WpfClient.Booter.Shell.Phone
{
    public class PhoneInfo
    {
        public PhoneInfo()
        {
        }

        /// <summary>
        /// 话务台打进来的电话
        /// </summary>
        public static string PhoneNum = "";
        /// <summary>
        /// 打进来的电话是不是会员
        /// </summary>
        public static bool CallFlg = false;

        public static string Address = "";

        public static string Name = "";
    }
}
