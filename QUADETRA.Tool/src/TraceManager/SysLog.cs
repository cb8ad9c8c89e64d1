/*
 * Writes messages to the log4net logger named MyLog, mapping each EnumLogType to the log4net level
 * of the same meaning.
 */
using System;
using LorveZo.Tool.Config;
using log4net;

namespace LorveZo.Tool.TraceManager
{
    public class SysLog
    {
        static private ILog m_log = LogManager.GetLogger("MyLog");
        static public void AddLog(EnumLogType elt, String strMessage)
        {
            switch (elt)
            {
                case EnumLogType.LOGINFO:
                    m_log.Info(strMessage);
                    break;
                // LOGALERT is written at log4net's Warn level.
                case EnumLogType.LOGALERT:
                    m_log.Warn(strMessage);
                    break;
                case EnumLogType.LOGDEBUG:
                    m_log.Debug(strMessage);
                    break;
                case EnumLogType.LOGERROR:
                    m_log.Error(strMessage);
                    break;
                case EnumLogType.LOGFATAL:
                    m_log.Fatal(strMessage);
                    break;
                // Any other enum value is dropped without logging.
                default:
                    break;
            }
        }

    }
}
