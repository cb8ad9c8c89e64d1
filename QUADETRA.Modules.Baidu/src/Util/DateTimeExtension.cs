namespace WpfClient.Modules.Baidu.Util
{
    using System;

    /// <summary>
    /// 日期扩展
    /// </summary>
    public static class DateTimeExtension
    {
        /// <summary>
        /// 到点日期字符串
        /// </summary>
        /// <param name="dt">日期值</param>
        /// <returns>
        /// 点日期字符串 
        /// </returns>
        public static string ToDashDateString(this DateTime dt)
        {
            return dt.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Gets the js timestamp.
        /// </summary>
        /// <param name="dt">The dt.</param>
        /// <returns></returns>
        public static long GetJsTimestamp(this DateTime dt)
        {
            // The epoch has Unspecified kind and no time zone shift is applied, so the result
            // counts milliseconds from the local wall-clock 1970-01-01.
            return (long)dt.Subtract(new DateTime(1970, 1, 1)).TotalMilliseconds;
        }

        /// <summary>
        /// Fromes the js timestamp.
        /// </summary>
        /// <param name="jsTimestamp">The js timestamp.</param>
        /// <returns></returns>
        public static DateTime FromJsTimestamp(this long jsTimestamp)
        {
            // Returns an Unspecified-kind time with no local conversion, unlike
            // TimestampToDateTime.
            return _gmtEpoch.AddMilliseconds(jsTimestamp);
        }

        /// <summary>
        /// Timestamps to date time.
        /// </summary>
        /// <param name="timestamp">The timestamp.</param>
        /// <returns></returns>
        public static DateTime TimestampToDateTime(this long timestamp)
        {
            // Takes seconds rather than milliseconds and converts to local time; for example,
            // 86400 gives 1970-01-02 00:00 plus the local offset.
            return _gmtEpoch.AddSeconds(timestamp).ToLocalTime();
        }

        /// <summary>
        /// Kind is Unspecified; ToLocalTime treats that as UTC.
        /// </summary>
        private static DateTime _gmtEpoch = new DateTime(1970, 1, 1);
    }
   
}
