/*
 * Upgrade helpers for creating and removing folders, extracting archives, reading and comparing
 * versions, killing a running process, copying folders recursively, and sending a synchronous form
 * POST that returns parsed JSON. The static methods share no state and each stands alone.
 * Filesystem errors are either thrown or, in DeleteDir and the FileInfo UnZip overload, logged
 * through SysLogsManager. Results reach callers through return values, except GetCurrentVersion,
 * which writes SystemValue.AppVersion. GetRequestJObjectSync builds on the private GetHttpData,
 * which turns any request failure into an empty string.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;
using System.Diagnostics;
using SharpCompress.Archives;
using SharpCompress.Common;
using System.Windows;
using System.Windows.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LorveZo.Tool.Common
{
    /// <summary>
    /// Callback signature carrying a status code and a downloaded item's name; nothing in this
    /// class raises it.
    /// </summary>
    public delegate void DownloadCompleted(int intStatus, string strDownName);
    public class SysUpgrade
    {
        /// <summary>
        /// 创建下载文件夹
        /// </summary>
        public static void CreateDownloadDir(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// 删除下载文件夹及文件
        /// </summary>
        public static void DeleteDir(string dir, string targetFolder = "", bool create = false)
        {
            try
            {
                if (Directory.Exists(dir))
                {
                    DirectoryInfo dirInfo = new DirectoryInfo(dir);
                    // A recursive delete removes the folder together with all its files and
                    // subfolders.
                    dirInfo.Delete(true);
                }
                // Creation is separate from deletion, so passing the same path as dir and
                // targetFolder with create set empties and recreates a folder in one call.
                if (create)
                {
                    Directory.CreateDirectory(targetFolder);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so callers cannot tell whether the delete
                // succeeded.
                SysLogsManager.Instance.AddLogs("删除临时下载文件夹错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 解压文件夹到指定目录
        /// </summary>
        /// <param name="currentPath"></param>
        public static void UnZip(string currentPath)
        {
            FileInfo downloadFile = new FileInfo(Path.Combine(currentPath, "publish.zip"));
            var archive = ArchiveFactory.Open(downloadFile.FullName);
            // An empty currentPath means the working directory.
            string baseFolder = Path.GetFullPath(string.IsNullOrEmpty(currentPath) ? "." : currentPath);
            // The trailing separator keeps the containment check below from accepting a sibling
            // folder. With a base of C:\app\, a path under C:\app2\ does not start with it.
            if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFolder += Path.DirectorySeparatorChar;
            }
            foreach (var entry in archive.Entries.Where(entry => !entry.IsDirectory))
            {
                string destination = Path.GetFullPath(Path.Combine(baseFolder, entry.Key));
                // Entries whose key resolves outside the base folder, such as "..\x.dll", are
                // logged and skipped. The comparison ignores case, as Windows paths do.
                if (!destination.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
                {
                    SysLogsManager.Instance.AddLogs("解压文件路径超出目标目录，已跳过：" + entry.Key);
                    continue;
                }
                // Extraction keeps the archive's folder structure and overwrites existing files.
                entry.WriteToDirectory(currentPath,
                    new ExtractionOptions { Overwrite = true, ExtractFullPath = true });
            }
        }

        public static bool UnZip(FileInfo zipPackage, string targetFolder, string folderName)
        {
            try
            {
                if (!File.Exists(zipPackage.FullName))
                {
                    SysLogsManager.Instance.AddLogs("*解压文件不存在：" + zipPackage.FullName);
                    return false;
                }

                // Removing the old extracted folder first means files missing from the new package
                // do not linger.
                string strFolder = string.Format("{0}\\{1}", targetFolder, folderName);
                if (Directory.Exists(strFolder))
                {
                    Directory.Delete(strFolder, true);
                }
                // Extraction into targetFolder is delegated to RarHandler.UnRar, and a false
                // result makes this method return false.
                if (!RarHandler.UnRar(zipPackage.FullName, targetFolder))
                {
                    SysLogsManager.Instance.AddLogs("解压文件失败，删除文件夹：" + zipPackage.FullName);
                    DeleteDir(zipPackage.FullName, targetFolder);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // On any exception the whole targetFolder is deleted, not just the extracted
                // subfolder, and false is returned after logging.
                DeleteDir(targetFolder, targetFolder);
                SysLogsManager.Instance.AddLogs(string.Format("解压文件失败{0}{1}{2}", zipPackage.FullName, Environment.NewLine, ex.Message));
            }
            return false;
        }

        public static void GetCurrentVersion()
        {
            // The version file is read from the process working directory, which can differ from
            // the executable's folder.
            string PathVersion = string.Format("{0}\\wpfVersion.txt", Environment.CurrentDirectory);
            if (File.Exists(PathVersion))
            {
                using (var fs = new FileStream(PathVersion, FileMode.Open))
                {
                    var strVersion = new StreamReader(fs).ReadToEnd();
                    // The text is stored unchanged, including any surrounding whitespace or
                    // newline. An empty file leaves AppVersion as it was.
                    if (strVersion.Length > 0)
                    {
                        SystemValue.AppVersion = strVersion;
                    }
                }
            }
        }

        /// <summary>
        /// 按段比较版本号：a 低于、等于、高于 b 时分别返回负数、0、正数；缺少的段按 0 计
        /// </summary>
        public static int CompareVersion(string a, string b)
        {
            // int.Parse throws on a non-numeric segment, so "1.2-beta" raises FormatException.
            int[] x = Array.ConvertAll(a.Split('.'), int.Parse);
            int[] y = Array.ConvertAll(b.Split('.'), int.Parse);
            // Missing segments count as 0, so "1.2" against "1.2.0" gives 0. "1.10" against "1.9"
            // compares 10 with 9 and gives a positive result.
            for (int i = 0; i < Math.Max(x.Length, y.Length); i++)
            {
                int p = i < x.Length ? x[i] : 0;
                int q = i < y.Length ? y[i] : 0;
                if (p != q) return p.CompareTo(q);
            }
            return 0;
        }

        /// <summary>
        /// 终止进程，此方法可以替换正在运行的dll文件
        /// </summary>
        public static void KillAppProcess(string appName)
        {
            // appName is a process name without the .exe extension.
            Process[] psList = Process.GetProcessesByName(appName);
            for (int i = 0; i < psList.Length; i++)
            {
                Process p = psList[i];
                // Only the first process found is killed before the loop exits; if nothing
                // matches, nothing happens.
                p.Kill();
                break;
            }
        }
        /// <summary>
        /// 复制目录
        /// </summary>
        /// <param name="srcDir">复制源目录</param>
        /// <param name="tgtDir">复制到的目标目录</param>
        public static void CopyDirectory(string srcDir, string tgtDir)
        {
            DirectoryInfo source = new DirectoryInfo(srcDir);
            DirectoryInfo target = new DirectoryInfo(tgtDir);
            if (!source.Exists)
            {
                return;
            }
            if (!target.Exists)
            {
                target.Create();
            }

            FileInfo[] files = source.GetFiles();
            // Files whose lower-cased name begins with this prefix are left out at every level of
            // the copy.
            var tempFiles = files.Where(file => !file.Name.ToLower().StartsWith("yn.wpfclient.upgrade"));
            foreach (FileInfo file in tempFiles)
            {
                // Existing files in the target are overwritten.
                File.Copy(file.FullName, target.FullName + @"\" + file.Name, true);
            }
            DirectoryInfo[] dirs = source.GetDirectories();
            foreach (DirectoryInfo dir in dirs)
            {
                string sourceDir = dir.FullName;
                string targeDir = target.FullName + @"\" + dir.Name;
                CopyDirectory(sourceDir, targeDir);
            }
        }

        /// <summary>
        /// 发送请求
        /// </summary>
        /// <param name="requestUrl">url地址</param>
        /// <param name="inParams">请求参数</param>
        /// <returns></returns>
        public static JObject GetRequestJObjectSync(string requestUrl, string inParams = "")
        {
            // When GetHttpData returns an empty string the deserializer yields null, so this
            // method returns null. A top-level JSON array makes the cast throw.
            return (JObject)JsonConvert.DeserializeObject(GetHttpData(requestUrl, inParams));
        }

        private static string GetHttpData(string requestUrl, string inParams)
        {
            System.Net.HttpWebResponse webResponse = null;
            System.Net.HttpWebRequest webRequest = null;
            try
            {
                webRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(requestUrl);
                System.Text.Encoding dataType = System.Text.Encoding.UTF8;
                //   准备将参数，以POST方式发送到服务器   
                webRequest.Method = "post";
                // The timeout is 30 000 milliseconds for getting the request stream and the
                // response.
                webRequest.Timeout = 30000;
                webRequest.KeepAlive = false;
                webRequest.Accept = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.1;Csharp;  LORVEZO API; YN_PROJECT)";
                webRequest.ContentType = "application/x-www-form-urlencoded";
                // A null parameter string is sent as an empty body.
                string param = inParams ?? string.Empty;
                //  将Form数据，转换为字节流  
                byte[] byteArray = dataType.GetBytes(param);
                //  设置数据以表单的方式提交  
                webRequest.ContentLength = byteArray.Length;
                // Sends inParams as the form body. ContentLength must be set before the request stream is
                // written.
                webRequest.GetRequestStream().Write(byteArray, 0, byteArray.Length);
                //  执行请求  
                webResponse = (System.Net.HttpWebResponse)webRequest.GetResponse();
                //  读取响应流  
                System.IO.Stream answer = webResponse.GetResponseStream();
                if (answer == null) return string.Empty;
                using (System.IO.StreamReader answerReader = new System.IO.StreamReader(answer, dataType))
                {
                    //  返回响应信息  
                    var result = answerReader.ReadToEnd();
                    // The request is aborted and the response closed once the body is read. The
                    // finally block aborts again, which also covers the error paths.
                    webRequest.Abort();
                    webResponse.Close();
                    return result;
                }
            }
            catch (Exception ex)
            {
                // Errors go only to the console and reach the caller as an empty string.
                Console.WriteLine(ex.Message);
                return string.Empty;
            }
            finally
            {
                if (webRequest != null)
                {
                    webRequest.Abort();
                }
            }
        }
    }
}
