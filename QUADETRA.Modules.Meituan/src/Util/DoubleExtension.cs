/*
 * Formats with two decimals and group separators in the current culture.
 */
using System;

namespace WpfClient.Modules.Meituan.Util
{
    public static class DoubleExtension
    {
        public static string ToMoney(this Double d)
        {
            return d.ToString("N2");
        }
    }
}
