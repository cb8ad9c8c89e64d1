using System;

namespace LorveZo.Tool.Common
{
    public class DatetimeHelper
    {
        private static DateTime _gmtEpoch = new DateTime(1970, 1, 1);

        public static long GetTimeStamp(DateTime date)
        {
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            return (long)(date - startTime).TotalSeconds;
        }

        public static DateTime TimestampToDateTime(long timestamp)
        {
            return _gmtEpoch.AddSeconds(timestamp).ToLocalTime();
        }

        public static int ConvertDateTimeInt(DateTime time)
        {
            int intResult = 0;
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            intResult = (int)(time - startTime).TotalSeconds;
            return intResult;
        }

        /// <summary>
        /// 根据指定日期获取已过去时间
        /// </summary>
        /// <param name="isExceeds3Days">是否超过3天</param>
        public static string GetTimeLag(DateTime dt,out bool isExceeds3Days)
        {
            isExceeds3Days = false;
            string LagTime = string.Empty;
            TimeSpan ts = DateTime.Now.Subtract(dt);
            int DD = ts.Days;
            int HH = ts.Hours;
            int MM = ts.Minutes;

            if (ts.TotalMinutes < 1.0)//小于1分时显示，刚刚
            {
                LagTime = "刚刚";
            }
            else
            {
                if (DD > 0)
                {
                    isExceeds3Days = DD >= 3;
                    LagTime = string.Format(">{0}天", DD);
                    return LagTime;
                }
                if (HH > 0) { LagTime = LagTime + string.Format("{0}时", HH); }
                if (MM >= 0) { LagTime = LagTime + string.Format("{0}分", MM); }
            }
            return LagTime;
        }
    }
}
