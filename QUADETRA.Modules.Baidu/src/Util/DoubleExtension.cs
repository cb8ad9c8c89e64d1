namespace WpfClient.Modules.Baidu.Util
{
    /// <summary>
    /// 数字扩展
    /// </summary>
    public static class DoubleExtension
    {
        /// <summary>
        /// 转货币字符串
        /// </summary>
        /// <param name="d">数字</param>
        /// <returns>货币字符串</returns>
        public static string ToMoney(this double d)
        {
            // Two decimals with group separators from the current culture, for example 1234.5
            // gives "1,234.50" in en-US.
            return d.ToString("N2");
        }
    }
}
