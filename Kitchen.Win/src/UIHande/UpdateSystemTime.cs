/*
 * Parses a time string and sets the machine's local clock through the Win32 SetLocalTime call.
 */
using System;
using System.Runtime.InteropServices;

namespace Kitchen.Win.UIHande
{
    /// <summary>
    /// 按点餐系统时间更新本机时间
    /// </summary>
    public static class UpdateSystemTime
    {
        /// <summary>
        /// Sequential layout keeps the eight 16-bit fields in the order of the Win32 SYSTEMTIME
        /// structure the native call reads; reordering them would set the wrong parts of the clock.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct SystemTime
        {
            public ushort wYear;
            public ushort wMonth;
            /// <summary>
            /// DayOfWeek counts from Sunday as zero, the same numbering SYSTEMTIME uses.
            /// </summary>
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMilliseconds;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetLocalTime(ref SystemTime time);

        /// <summary>
        /// 设置本机时间
        /// </summary>
        /// <param name="_Time">时间字符串</param>
        public static bool SetLocalTimeByStr(string _Time)
        {
            // Parsed with the current culture; an unparseable string throws FormatException before
            // the clock is touched.
            DateTime dt = Convert.ToDateTime(_Time);
            SystemTime st = new SystemTime
            {
                wYear = (ushort)dt.Year,
                wMonth = (ushort)dt.Month,
                wDayOfWeek = (ushort)dt.DayOfWeek,
                wDay = (ushort)dt.Day,
                wHour = (ushort)dt.Hour,
                wMinute = (ushort)dt.Minute,
                wSecond = (ushort)dt.Second,
                wMilliseconds = (ushort)dt.Millisecond
            };
            // Returns false when Windows refuses, for example when the process lacks the right to
            // change the system time.
            return SetLocalTime(ref st);
        }
    }
}
