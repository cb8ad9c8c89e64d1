using System.Collections.Generic;
using System.IO;
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository;
using log4net.Repository.Hierarchy;

namespace LorveZo.Service.Core.Helpers
{
    /// <summary>
    /// 日志基类：每个日志名称对应一个 log4net 记录器，按日期写入 LogRootDirectory 下同名的文件夹
    /// </summary>
    public abstract class BaseLog
    {
        private const string RepositoryName = "LorveZo.Service.Core";

        private readonly Dictionary<string, ILog> _loggers = new Dictionary<string, ILog>();

        /// <summary>
        /// 日志根目录
        /// </summary>
        protected abstract string LogRootDirectory { get; }

        /// <summary>
        /// 注册日志名称，为每个名称建立按日期滚动的文件输出
        /// </summary>
        /// <param name="logNames">日志名称</param>
        protected void Initialize(string[] logNames)
        {
            // A repository with this name is reused if it exists, because log4net's
            // CreateRepository throws when the name is already taken; this lets Initialize run
            // more than once.
            ILoggerRepository repository = LogManager.GetAllRepositories().FirstOrDefault(r => r.Name == RepositoryName)
                ?? LogManager.CreateRepository(RepositoryName);
            foreach (string logName in logNames)
            {
                PatternLayout layout = new PatternLayout("%date [%thread] %-5level %message%newline%exception");
                layout.ActivateOptions();
                // File ends in a directory separator and StaticLogFileName is false, so the file
                // name comes wholly from DatePattern, giving
                // <LogRootDirectory>/<logName>/yyyy-MM-dd.log with ".log" kept literal by the
                // quotes. MinimalLock opens the file only for each write, so other processes can
                // share it.
                RollingFileAppender appender = new RollingFileAppender
                {
                    Name = logName,
                    File = Path.Combine(LogRootDirectory, logName) + Path.DirectorySeparatorChar,
                    AppendToFile = true,
                    StaticLogFileName = false,
                    RollingStyle = RollingFileAppender.RollingMode.Date,
                    DatePattern = "yyyy-MM-dd'.log'",
                    LockingModel = new FileAppender.MinimalLock(),
                    Layout = layout
                };
                appender.ActivateOptions();

                Logger logger = (Logger)repository.GetLogger(logName);
                // Additivity false keeps these events from also reaching appenders on parent or
                // root loggers.
                logger.Additivity = false;
                logger.Level = Level.All;
                logger.AddAppender(appender);
                // Running Initialize again with a name already set up adds another appender to
                // that logger, so its events are then written once per appender.
                _loggers[logName] = LogManager.GetLogger(RepositoryName, logName);
            }
            repository.Configured = true;
        }

        /// <summary>
        /// 按名称取得记录器
        /// </summary>
        /// <param name="logName">日志名称</param>
        /// <returns></returns>
        protected ILog GetLogger(string logName)
        {
            ILog logger;
            // A name not passed to Initialize still yields a logger from the same repository, but
            // it has none of the appenders added there.
            return _loggers.TryGetValue(logName, out logger) ? logger : LogManager.GetLogger(RepositoryName, logName);
        }
    }
}
