/*
 * Sets the Windows local clock from a DateTime by copying its fields down to seconds into a
 * SystemTime structure and calling the Win32 SetLocalTime function.
 */
using System;
using System.Runtime.InteropServices;

namespace LorveZo.Tool.SysInfoTool
{
    /// <summary>
    /// 用来描述本地系统的日期时间
    /// </summary>
    public class SetSystemDateTime
    {

        /// <summary>
        /// Returns false when Windows rejects the change, such as when the process lacks the
        /// privilege to set the time.
        /// </summary>
        [DllImport("Kernel32.dll")]
        public static extern bool SetLocalTime(ref SystemTime sysTime);//引用  

        /// <summary>
        /// 设置本地系统的时间
        /// </summary>
        /// <returns></returns>
        public static bool SetLocalTime(DateTime dt)
        {
            bool flag = false;
            SystemTime sysTime = new SystemTime();
            sysTime.wYear = Convert.ToUInt16(dt.Year);
            sysTime.wMonth = Convert.ToUInt16(dt.Month);
            sysTime.wDay = Convert.ToUInt16(dt.Day);
            sysTime.wHour = Convert.ToUInt16(dt.Hour);
            sysTime.wMinute = Convert.ToUInt16(dt.Minute);
            sysTime.wSecond = Convert.ToUInt16(dt.Second);
            try
            {
                // A failed call is written to the console and reported as false.
                flag = SetLocalTime(ref sysTime);
            }
            catch (Exception e)
            {
                Console.WriteLine("SetSystemDateTime函数执行异常" + e.Message);
            }
            return flag;
        }
    }
}
