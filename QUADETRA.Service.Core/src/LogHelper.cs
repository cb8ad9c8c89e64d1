using System;
using LorveZo.Service.Core.Helpers;
using System.IO;

namespace LorveZo.Service.Core
{
    /// <summary>
    /// 日志辅助类
    /// </summary>
    public class LogHelper : BaseLog
    {
        //异常
        private const string ErrLogName = "系统异常";
        /// <summary>
        /// Each name is registered in the constructor and used by one or more of the methods below.
        /// </summary>
        private const string SysLogName = "系统日志";
        private const string DebugLogName = "调试信息";
        private const string DbLogName = "数据库日志";
        private const string TaskLogName = "任务日志";
        private const string ErroTaskLogName = "异常任务日志";

        /// <summary>
        /// 日志根目录
        /// </summary>
        protected override string LogRootDirectory
        {
            // Logs go to a "log" folder under the application base directory, not under the
            // working directory.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory + "\\", "log"); }
        }

        /// <summary>
        /// Logger Instance
        /// </summary>
        private static readonly LogHelper _instance = new LogHelper();

        /// <summary>
        /// Logger Instance
        /// </summary>
        public static LogHelper Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Builds the instance of the LogHelper singleton class
        /// </summary>
        private LogHelper()
        {
            // Runs once, when the singleton field is initialised. A new category needs both a
            // constant and an entry here.
            Initialize(new string[] { ErrLogName, SysLogName, DebugLogName, DbLogName, TaskLogName, ErroTaskLogName });
        }

        /// <summary>
        /// 记录sql语句
        /// </summary>
        public void LogDbInfo(string sql)
        {
            // SQL text is logged as given, at Info level.
            GetLogger(DbLogName).Info(sql);
        }

        /// <summary>
        /// 记录执行任务日志
        /// </summary>
        public void LogTask(string msg)
        {
            GetLogger(TaskLogName).Info(msg);
        }
        /// <summary>
        /// 异常执行任务日志
        /// </summary>
        public void LogErroTask(string msg,Exception e)
        {
            GetLogger(ErroTaskLogName).Error(msg, e);
        }
        /// <summary>
        /// Logs a message as an Error entry
        /// </summary>
        public void LogError(string msg)
        {
            GetLogger(ErrLogName).Error(msg);
        }

        /// <summary>
        /// Logs an exception as an Error entry
        /// </summary>
        public void LogError(string msg, Exception e)
        {
            GetLogger(ErrLogName).Error(msg, e);
        }

        /// <summary>
        /// Fatal entries share the error log rather than having their own.
        /// </summary>
        public void LogFatal(string msg, Exception e)
        {
            GetLogger(ErrLogName).Fatal(msg, e);
        }

        /// <summary>
        /// Logs a message as a Debug entry
        /// </summary>
        public void LogDebug(string msg)
        {
            GetLogger(DebugLogName).Debug(msg);
        }

        /// <summary>
        /// Logs a message as an Information entry
        /// </summary>
        public void LogSysInfo(string msg)
        {
            GetLogger(SysLogName).Info(msg);
        }
        /// <summary>
        /// Warnings share the system log with info messages.
        /// </summary>
        public void LogSysWarn(string msg)
        {
            GetLogger(SysLogName).Warn(msg);
        }
    }
}
