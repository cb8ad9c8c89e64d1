using System.Runtime.InteropServices;

namespace LorveZo.Tool.Common
{
    /// <summary>
    /// 系统休眠管理：收银程序运行期间阻止系统休眠和关闭显示器
    /// </summary>
    public static class SystemSleepMgt
    {
        private const uint EsContinuous = 0x80000000;
        private const uint EsSystemRequired = 0x00000001;
        private const uint EsDisplayRequired = 0x00000002;

        [DllImport("kernel32.dll")]
        private static extern uint SetThreadExecutionState(uint esFlags);

        /// <summary>
        /// 阻止(true)或恢复(false)系统休眠
        /// </summary>
        /// <param name="prevent">是否阻止休眠</param>
        public static void PreventSleep(bool prevent)
        {
            // EsContinuous keeps the state until the next call. Passing it alone clears the system
            // and display requirements set by an earlier call.
            SetThreadExecutionState(prevent ? EsContinuous | EsSystemRequired | EsDisplayRequired : EsContinuous);
        }
    }
}
