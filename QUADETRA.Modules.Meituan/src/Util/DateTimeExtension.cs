/*
 * Extension helpers that format a date as year-month-day and convert between DateTime and
 * JavaScript-style millisecond counts from the Unix epoch.
 */
using System;

namespace WpfClient.Modules.Meituan.Util
{
    /// <summary>
    /// 时间拓展
    /// </summary>
    public static class DateTimeExtension
    {
        private static DateTime _gmtEpoch = new DateTime(1970, 1, 1);

        /// <summary>
        /// 转为'-'划分月份的字符串
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string ToDashDateString(this DateTime dt)
        {
            return dt.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// 获取可用于Javascript的时间戳
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static long GetJsTimestamp(this DateTime dt)
        {
            // The DateTime Kind is ignored, so a local time is counted as if it were UTC, and the
            // cast truncates fractional milliseconds.
            return (long)dt.Subtract(new DateTime(1970, 1, 1)).TotalMilliseconds;
        }

        /// <summary>
        /// 获取从Javascript时间戳转换的时间信息
        /// </summary>
        /// <returns></returns>
        public static DateTime FromJsTimestamp(this long jsTimestamp)
        {
            // For example, 86400000 gives one day after the epoch, with Kind Unspecified.
            return _gmtEpoch.AddMilliseconds(jsTimestamp);
        }
    }
}
