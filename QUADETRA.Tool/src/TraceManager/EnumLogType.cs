/*
 * Log levels 0 to 4, plus aliases that share those values; ToString on a shared value may return
 * any of its names.
 */
using log4net;
using LorveZo.Tool.Common;

namespace LorveZo.Tool.TraceManager
{
    public enum EnumLogType
    {
        LOGDEBUG = 0,
        LOGINFO,
        LOGALERT,
        LOGERROR,
        LOGFATAL,
        /// <summary>
        /// 调用方使用的别名：Debug/Message/Just 对应 LOGDEBUG/LOGINFO，Error/Exception 对应 LOGERROR
        /// </summary>
        Debug = LOGDEBUG,
        Message = LOGINFO,
        Just = LOGINFO,
        Error = LOGERROR,
        Exception = LOGERROR
    }
}
