/*
 * Extracts an archive into a folder, preferring an installed WinRAR found through the registry and
 * falling back to SharpCompress when no usable registry entry exists. UnRar launches WinRAR and
 * waits for it to exit. Unzip walks the archive entries itself and uses IsInsideDirectory to skip
 * any entry whose resolved path would land outside the destination. Both paths log elapsed
 * milliseconds and turn exceptions into a false return.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using SharpCompress.Archives;
using LorveZo.Tool.TraceManager;
using SharpCompress.Common;

namespace LorveZo.Tool.Common
{
    public class RarHandler
    {
        /// <summary>
        /// 解压缩RAR压缩文件
        /// </summary>
        /// <param name="resPath">需要解压缩的压缩文件</param>
        /// <param name="destPath">解压缩后的文件目录</param>
        public static bool UnRar(string resPath, string destPath)
        {
            string rarPath = string.Empty;
            try
            {
                if(!File.Exists(resPath))
                {
                    return false;
                }
                // The open command registered for ZIP files under WinRAR locates its executable; a
                // missing key sends the archive to the fallback extractor.
                RegistryKey regKey = Registry.ClassesRoot.OpenSubKey(@"WinRAR.ZIP\shell\open\command");
                
                if (regKey == null)
                {
                    return Unzip(resPath, destPath);
                }

                Stopwatch stopWatch = new Stopwatch();
                stopWatch.Start();

                object objPath = regKey.GetValue("");
                rarPath = objPath.ToString();
                if (!File.Exists(rarPath))
                {
                    return Unzip(resPath, destPath);
                }
                
                regKey.Close();
                // The registered value is a quoted command line; dropping the first character and
                // the last six removes the opening quote and the trailing file placeholder.
                // Example: "X:\r.exe" "%1" (15 characters) becomes X:\r.exe.
                rarPath = rarPath.Substring(1, rarPath.Length - 7);
                // x extracts with full paths and -y answers yes to every prompt; both paths are
                // quoted so spaces survive.
                string cmdStr = string.Format("x -ibck \"{0}\" \"{1}\" -y", resPath, destPath);

                using (var process = new Process())
                {
                    process.StartInfo.FileName = rarPath;
                    process.StartInfo.Arguments = cmdStr;
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    process.Start();
                    // True is returned once the process exits, whatever its exit code.
                    process.WaitForExit();
                }

                stopWatch.Stop();
                SysLogsManager.Instance.AddLogs(string.Format("RAR解压{0}，耗时{1}毫秒", resPath, stopWatch.ElapsedMilliseconds));
                return true;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(string.Format("RAR解压{0}报错。{1}", resPath, ex.Message + ":" + ex.StackTrace + "；rar路径:" + rarPath), "");
                SysLogsManager.Instance.AddError(string.Format("可尝试下载安装winrar解压缩软件"), "");
                return false;
            }
        }

        private static bool Unzip(string resPath, string destPath)
        {
            try
            {
                Stopwatch stopWatch = new Stopwatch();
                stopWatch.Start();
                var archive = ArchiveFactory.Open(resPath);
                // SharpCompress extracts only into an existing folder.
                Directory.CreateDirectory(destPath);
                // Directory entries are skipped because writing a file with ExtractFullPath also
                // creates its folders.
                foreach (IArchiveEntry entry in archive.Entries.Where(entry => !entry.IsDirectory))
                {
                    if (!IsInsideDirectory(destPath, entry.Key))
                    {
                        SysLogsManager.Instance.AddError(string.Format("SharpCompress解压{0}跳过条目{1}：路径不在目标目录内", resPath, entry.Key), "");
                        continue;
                    }
                    entry.WriteToDirectory(destPath, new ExtractionOptions { ExtractFullPath = true, Overwrite = true });
                }
                archive.Dispose();
                stopWatch.Stop();
                SysLogsManager.Instance.AddLogs(string.Format("SharpCompress解压{0}，耗时{1}毫秒", resPath, stopWatch.ElapsedMilliseconds));
                return true;
            }
            catch(Exception ex)
            {
                SysLogsManager.Instance.AddError(string.Format("SharpCompress解压{0}报错。{1}", resPath, ex.Message), "");
                return false;
            }
        }

        private static bool IsInsideDirectory(string baseDir, string entryKey)
        {
            // An empty base directory means the current directory. The trailing separator is added
            // so a sibling such as D:\out2 cannot pass for D:\out by prefix.
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? Environment.CurrentDirectory : baseDir)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // Example with base D:\out: entry a\b.txt resolves to D:\out\a\b.txt and passes;
            // ..\x.txt resolves to D:\x.txt and fails. A rooted entry key replaces the base in
            // Path.Combine and is judged by its own location.
            string targetPath = Path.GetFullPath(Path.Combine(basePath, entryKey));
            return targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
    }
}
