/*
 * Holds four process-wide static doubles, all zero until other code assigns them.
 */
namespace Kitchen.Model
{
    public static class GlobalConfig
    {
        public static double TimeInterval = 0d;
        public static double TotalTime = 0d;
        public static double TakeoutTimeAlarm = 0d;
        public static double HallTimeAlarm = 0d;
    }
}
