using LorveZo.Service.Core.Helpers;

namespace WpfClient.Modules.Coupon
{
    /// <summary>
    /// 手机号校验的扩展写法
    /// </summary>
    public static class StringMobileExtension
    {
        /// <summary>
        /// 是否是合法的手机号码（同 Util.IsMobile）
        /// </summary>
        public static bool IsMobile(this string s)
        {
            return Util.IsMobile(s);
        }
    }
}
