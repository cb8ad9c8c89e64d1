using System;
using System.IO;
using System.Linq;

namespace LorveZo.Tool.Common
{
    /// <summary>
    /// 清除文件配置：登记需要定期清除的目录及登记时间，每行"目录|时间"，写在程序目录的 ClearFileConfig.txt 中
    /// </summary>
    public static class ConFileWithTime
    {
        private static readonly object FileLock = new object();

        /// <summary>
        /// 配置文件路径
        /// </summary>
        public static string ConfigPath = Path.Combine(Environment.CurrentDirectory, "ClearFileConfig.txt");

        /// <summary>
        /// 加入清除文件列表，已登记的目录不重复加入
        /// </summary>
        /// <param name="dirPath">目录</param>
        public static void AddConfig(string dirPath)
        {
            // The check and the append run under one lock, so two threads in this process cannot
            // both add the same directory.
            lock (FileLock)
            {
                // An entry matches on the text before its first '|', ignoring case, so "C:\A" and
                // "c:\a" count as one directory.
                if (File.Exists(ConfigPath) && File.ReadAllLines(ConfigPath)
                        .Any(line => line.Split('|')[0].Equals(dirPath, StringComparison.OrdinalIgnoreCase)))
                {
                    return;
                }
                File.AppendAllText(ConfigPath, string.Format("{0}|{1:yyyy-MM-dd HH:mm:ss}{2}", dirPath, DateTime.Now, Environment.NewLine));
            }
        }
    }
}
