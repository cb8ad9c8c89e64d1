using System.Text.RegularExpressions;

namespace LorveZo.Tool.Common
{
    /// <summary>
    /// 输入校验：手机号、IP地址、数字位数
    /// </summary>
    public static class ValidationHelper
    {
        /// <summary>
        /// 是否为11位手机号码（1开头）
        /// </summary>
        public static bool IsPhoneNumber(string text)
        {
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, @"^1\d{10}$");
        }

        /// <summary>
        /// 是否为IPv4地址，每段0~255
        /// </summary>
        public static bool IsIPAddress(string text)
        {
            return !string.IsNullOrEmpty(text)
                && Regex.IsMatch(text, @"^((25[0-5]|2[0-4]\d|1\d\d|[1-9]?\d)\.){3}(25[0-5]|2[0-4]\d|1\d\d|[1-9]?\d)$");
        }

        /// <summary>
        /// 是否为整数部分不超过integerDigits位的数字（小数位数不限）
        /// </summary>
        public static bool ValidateNumber(string text, int integerDigits)
        {
            // An integerDigits below 1 makes an invalid {1,n} quantifier, and Regex throws
            // ArgumentException.
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, @"^\d{1," + integerDigits + @"}(\.\d*)?$");
        }

        /// <summary>
        /// 是否为整数部分不超过integerDigits位、小数部分不超过decimalDigits位的数字（输入中的"12."也算）
        /// </summary>
        public static bool ValidateNumber(string text, int integerDigits, int decimalDigits)
        {
            // With 3 and 2, "123.45" and "12." pass, but "123.456" and ".5" fail.
            return !string.IsNullOrEmpty(text)
                && Regex.IsMatch(text, @"^\d{1," + integerDigits + @"}(\.\d{0," + decimalDigits + @"})?$");
        }
    }
}
