/*
 * Eight 16-bit fields in the Win32 SYSTEMTIME order; interop depends on keeping this order.
 */
namespace LorveZo.Tool.SysInfoTool
{
    public struct SystemTime
    {
        public ushort wYear;
        public ushort wMonth;
        public ushort wDayOfWeek;
        public ushort wDay;
        public ushort wHour;
        public ushort wMinute;
        public ushort wSecond;
        public ushort wMiliseconds;
    }
}
