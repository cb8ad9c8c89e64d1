/*
 * Checks for and fetches two upgrade packages into a Downloads folder under the current directory:
 * the client package publish.zip and the web package webapp.zip. Each package runs on its own pool
 * task, which asks the update API for a download path, downloads with WebClient and unzips into a
 * named folder. For the client package, it also copies QUADETRA.Upgrade.exe from the unpacked
 * folder into the application directory. SystemValue.WpfUpgradeStatus and PhpUpgradeStatus are
 * false while their task runs and true once it ends or is skipped, so other code can tell when
 * each check is complete.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Booter.Shell.ViewModel;

namespace LorveZo.WpfClient.Booter.Shell
{
    public class CheckUpdate
    {
        /// <summary>
        /// Both paths are fixed when the object is created, so a later change of working directory
        /// does not move them.
        /// </summary>
        private readonly string _currentPath = Environment.CurrentDirectory;
        private const string DownloadFolder = "Downloads";
        private readonly string _downloadPath = Path.Combine(Environment.CurrentDirectory, DownloadFolder);
        /// <summary>
        /// Filled by UpgradeAppPackage and read by both download methods, so they depend on that
        /// assignment having run first.
        /// </summary>
        private string _deviceId = string.Empty;
        public void UpgradeAppPackage()
        {
            _deviceId = ConfigManager.Instance.Config.GUID;
            // The download folder is created before either task starts writing zips into it.
            SysUpgrade.CreateDownloadDir(_downloadPath);
            //以下处理升级包
            var updateWpfZip = Path.Combine(Environment.CurrentDirectory, DownloadFolder, "publish.zip");
            // A publish.zip already present skips the client download entirely, as does
            // CanSubMachineUpgrade returning false.
            var wpfCheckFlag = File.Exists(updateWpfZip);
            if (!wpfCheckFlag && ArtmainService.CanSubMachineUpgrade())
            {
                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        // The flag is cleared inside the task, so it stays true until the task
                        // actually starts running.
                        SystemValue.WpfUpgradeStatus = false;

                        // Unzipping and copying the upgrader happen only after a successful
                        // download, not for a zip already on disk.
                        if (DownloadWpfPackage())
                        {
                            SysLogsManager.Instance.AddLogs("C# 客户端下载完成，开始解压");
                            var fi = new FileInfo(string.Format(@"{0}\publish.zip", _downloadPath));
                            SysUpgrade.UnZip(fi, _downloadPath, "publish");
                            CopyUpgradeFile();
                            
                        }
                    }
                    finally
                    {
                        // The finally sets the flag back even when the download, unzip or copy
                        // throws, so other code is not left waiting.
                        SystemValue.WpfUpgradeStatus = true;
                    }

                });
            }
            else
            {
                // A skipped check is marked complete at once.
                SystemValue.WpfUpgradeStatus = true;
            }

            //以下处理升级包
            var updatePhpZip = Path.Combine(Environment.CurrentDirectory, DownloadFolder, "webapp.zip");
            // Unlike the client package, the web package has no sub-machine condition and depends
            // only on webapp.zip being absent.
            if (!File.Exists(updatePhpZip))
            {
                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        SystemValue.PhpUpgradeStatus = false;
                        if (DownloadPhpWebPackage())
                        {
                            SysLogsManager.Instance.AddLogs("PHP webapp下载完成，开始解压");
                            var fi = new FileInfo(string.Format(@"{0}\webapp.zip", _downloadPath));
                            // The web package is only unzipped here; nothing is copied out of it.
                            SysUpgrade.UnZip(fi, _downloadPath, "webapp");
                        }
                    }
                    finally
                    {
                        SystemValue.PhpUpgradeStatus = true;
                    }
                });
            }
            else
            {
                SystemValue.PhpUpgradeStatus = true;
            }
        }

        private void CopyUpgradeFile()
        {
            var upgradeExePath = string.Format(@"{0}\publish\QUADETRA.Upgrade.exe", _downloadPath);
            if (File.Exists(upgradeExePath))
            {
                // Overwrites any existing upgrader in the application directory; without an
                // upgrader in the package, nothing is copied.
                File.Copy(upgradeExePath, string.Format(@"{0}\QUADETRA.Upgrade.exe", _currentPath), true);
            }
        }

        /// <summary>
        /// Returns true only after a file has been downloaded. A null response, a false result or
        /// an empty path each log a reason and return false without downloading.
        /// </summary>
        private bool DownloadWpfPackage()
        {
            var apiUrl =
                string.Format(
                    "http://api.updates.example/rest/CSharpPhp/wpfUpdate?version={0}&device_sid={1}",
                    SystemValue.AppVersion, _deviceId);
            var versionObj = SysUpgrade.GetRequestJObjectSync(apiUrl, "");
            if (versionObj == null)
            {
                SysLogsManager.Instance.AddLogs("C#客户端升级检查失败，http访问失败");
                return false;
            }
            if (!(bool) versionObj["result"])
            {
                SysLogsManager.Instance.AddLogs("客户端已是最新版本");
                return false;
            }
            var downloadPath = versionObj["data"]["path"].ToString();
            if (string.IsNullOrEmpty(downloadPath))
            {
                SysLogsManager.Instance.AddLogs("客户端升级下载地址错误");
                return false;
            }

            try
            {
                var client = new WebClient();
                // The zip is written to a fixed name in the download folder, which is the same
                // name the unzip step reads.
                client.DownloadFile(new Uri(downloadPath), Path.Combine(_downloadPath, "publish.zip"));
                return true;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("客户端升级文件出错：" + ex.Message);
                return false;
            }
            finally
            {
                // Runs after both success and failure, removing a partial zip so that a later
                // check does not skip the download and unzip a broken file.
                DeleteErrorDownloadFiles(Path.Combine(_downloadPath, "publish.zip"), downloadPath);
            }
        }

        private bool DownloadPhpWebPackage()
        {
            var localWebPath = Path.Combine(Environment.CurrentDirectory, @"MiroVelServiceTemp\csharpphp");
            // A "beta" flag file under webroot switches the request mode from publish to beta.
            var betaFlagPath = string.Format(@"{0}\webapp\webroot\beta", localWebPath);
            var betaFlag = File.Exists(betaFlagPath);
            var modeVal = betaFlag ? "beta" : "publish";
            var apiUrl = string.Format("http://api.updates.example/rest/CSharpPhp/update?mode={0}&php_version={1}&device_sid={2}&type=ioncube", modeVal, SystemValue.PhpVersion, _deviceId);
            var versionObj = SysUpgrade.GetRequestJObjectSync(apiUrl, "");
            if (versionObj == null)
            {
                return false;
            }
            SysLogsManager.Instance.AddLogs("PHP升级返回结果：" + versionObj);

            // A download needs both result and data.php_update to be true; either false counts as
            // already up to date.
            if (!(bool) versionObj["result"] || !(bool) versionObj["data"]["php_update"])
            {
                SysLogsManager.Instance.AddLogs("<br/>内核已是最新版本");
                return false;
            }
            var downloadPath = versionObj["data"]["php_path"].ToString();
            if (string.IsNullOrEmpty(downloadPath))
            {
                SysLogsManager.Instance.AddError("内核下载地址错误", "");
                return false;
            }
            SysLogsManager.Instance.AddLogs("PHP 正在下载升级包:" + downloadPath);
            try
            {
                var client = new WebClient();
                SysLogsManager.Instance.AddLogs("正在下载内核升级包");
                client.DownloadFile(new Uri(downloadPath), Path.Combine(_downloadPath, "webapp.zip"));
                SysLogsManager.Instance.AddLogs("【内核包下载成功】");
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError("下载内核升级包报错：" + ex.Message, "");
                return false;
            }
            finally
            {
                DeleteErrorDownloadFiles(Path.Combine(_downloadPath, "webapp.zip"), downloadPath);
            }
            // Reached only when the download did not throw, after the size check has run.
            return true;
        }


        /// <summary>
        /// 下载异常删除zip包,防止出现解压失败
        /// </summary>
        /// <param name="zipFile"></param>
        /// <param name="downloadUrl"></param>
        private void DeleteErrorDownloadFiles(string zipFile, string downloadUrl)
        {
            // Deletes the zip only when it is smaller than the length FileHelper.GetLength reports
            // for the URL; for example, a 3,000,000-byte file against a reported 5,000,000 is
            // deleted and logged. An equal or larger file, or a reported length of zero or less,
            // leaves the file in place.
            var fi = new FileInfo(zipFile);
            if (!fi.Exists) return;
            long downloadActualSize = FileHelper.GetLength(downloadUrl);
            if (fi.Length < downloadActualSize)
            {
                fi.Delete();
                SysLogsManager.Instance.AddError(zipFile + "下载文件大小(" + fi.Length + ") < 实际大小(" +
                                                 downloadActualSize + ")", "");
            }
        }
    }
}
