// Stand-in for the Fleck WebSocket server library: its log level switch and console log.
using System;

namespace Fleck
{
    public enum LogLevel
    {
        Debug,
        Info,
        Warn,
        Error
    }

    /// <summary>Writes the server's log lines at or above Level to the console.</summary>
    public static class FleckLog
    {
        private static LogLevel level = LogLevel.Info;

        public static LogLevel Level
        {
            get { return level; }
            set { level = value; }
        }

        internal static void Write(LogLevel messageLevel, string message, Exception ex = null)
        {
            if (messageLevel >= level)
            {
                Console.WriteLine("{0} [{1}] {2}{3}", DateTime.Now, messageLevel, message, ex == null ? string.Empty : " " + ex);
            }
        }
    }
}
