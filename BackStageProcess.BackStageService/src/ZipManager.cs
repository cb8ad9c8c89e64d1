/*
 * A start-up task that extracts the MySQL and Apache packages from a package folder in the working
 * directory and then regenerates their config files. BeginLoad attaches the manager's callback and
 * runs UnzipMySql, UnzipApache and ResetConfigFile in that order. Each extraction deletes its
 * target folder, extracts, and checks the folder's total size against a minimum, retrying a
 * bounded number of times. Progress and failures go out through ShowBackStateMessage, and an Error
 * there stops the manager from starting later tasks.
 */
using System;
using System.IO;
using BackStageProcess.BackStageService.BackStageProcessBase;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;

namespace BackStageProcess.BackStageService
{
    public class ZipManager : BackStageProcessBase.BackStageBase,
        BackStageProcessBase.IBackStageProcessRuning
    {
        /// <summary>
        /// These are the minimum total byte sizes an extracted folder must reach to count as
        /// complete.
        /// </summary>
        private const int MysqlBytes = 112976140;
        private const int ApacheBytes = 56118864;

        private readonly string _unZipTargetPath;

        /// <summary>
        /// .ctor
        /// </summary>
        public ZipManager()
        {
            _unZipTargetPath = string.Format("{0}\\MiroVelServiceTemp", System.Environment.CurrentDirectory);
        }

        #region interface implement

        public void BeginLoad(EventHandler<LoadStateEventArgs> loadCallback)
        {
            try
            {
                // Each call attaches the callback again. The manager creates a new ZipManager per
                // run, so there the callback is attached once.
                ShowMsgEvent += loadCallback;
                this.UnzipMySql();
                this.UnzipApache();
                this.ResetConfigFile();
            }
            catch (Exception ex)
            {
                // Exceptions are logged but not reported as Error, so on their own they do not
                // stop later tasks.
                SysLogsManager.Instance.AddError("解压文件报错：", ex.Message + "<br/>" + ex.StackTrace);
            }
            finally
            {
                // MoveNext is sent whether or not the steps succeeded.
                ShowBackStateMessage(BackStageProcessRuningState.MoveNext, "");
            }
        }

        #endregion


        /// <summary>
        /// 解压MySql
        /// </summary>
        private void UnzipMySql()
        {
            string targetFolder = string.Format(@"{0}\MySql", _unZipTargetPath);

            // An existing MySql folder is taken as done without a size check. Apache, by contrast,
            // also needs the saved IsApacheUnzipOk flag.
            if (Directory.Exists(targetFolder))
                return;
            bool flagSuccess = false;
            int count = 0;
            while (!flagSuccess)
            {
                count++;
                ShowBackStateMessage(BackStageProcessRuningState.Runing, "正在解压数据库文件...");
                string appDir = string.Format("{0}\\LorveZoPackage", System.Environment.CurrentDirectory);
                var zipPackage = new FileInfo(string.Format(@"{0}\MySqlPackage.zip", appDir));
                UnZip(zipPackage, targetFolder);
                flagSuccess = IsUnzipSuccess(targetFolder, MysqlBytes);

                // The loop allows four attempts: after the fourth failure count is 4, which
                // exceeds 3, so Error is reported and the loop ends.
                if (!flagSuccess && count > 3)
                {
                    ShowBackStateMessage(BackStageProcessRuningState.Error, "解压数据库文件失败！");
                    break;
                }
            }
        }

        /// <summary>
        /// 解压Apache
        /// </summary>
        private void UnzipApache()
        {
            string targetFolder = string.Format(@"{0}\websever", _unZipTargetPath);

            if (Directory.Exists(targetFolder) && ConfigManager.Instance.Config.IsApacheUnzipOk)
                return;
            bool flagSuccess = false;
            int count = 0;
            while (!flagSuccess)
            {
                count++;
                ShowBackStateMessage(BackStageProcessRuningState.Runing, "正在解压服务文件...");
                string appDir = string.Format("{0}\\LorveZoPackage", System.Environment.CurrentDirectory);
                var zipPackage = new FileInfo(string.Format(@"{0}\ApachePackage.zip", appDir));
                UnZip(zipPackage, targetFolder);
                flagSuccess = IsUnzipSuccess(targetFolder, ApacheBytes);
                // The flag is saved after every attempt, so a failed extraction forces a fresh one
                // on the next start even if the folder exists.
                ConfigManager.Instance.Config.IsApacheUnzipOk = flagSuccess;
                ConfigManager.Instance.SaveConfig();
                if (!flagSuccess && count > 3)
                {
                    ShowBackStateMessage(BackStageProcessRuningState.Error, "解压服务文件失败！");
                    break;
                }
            }
        }

        /// <summary>
        /// 初始化部署文件
        /// </summary> 
        private void ResetConfigFile()
        {
            ShowBackStateMessage(BackStageProcessRuningState.Runing, "修改配置文件...");
            var configPack = new InitConfigPath();
            configPack.ResetConfigPath(Environment.CurrentDirectory);
            // This runs only when WebAppManner is "0"; any other value leaves the web app mode
            // untouched.
            if (ConfigManager.Instance.Config.WebAppManner == "0")
            {
                ConfigManager.Instance.CheckWebAppManner(true);
            }
        }

        /// <summary>
        /// 解压是否成功
        /// </summary>
        /// <param name="path">文件夹路径</param>
        /// <param name="folderSize">期望解压文件夹大小</param>
        /// <returns></returns>
        private static bool IsUnzipSuccess(string path, long folderSize)
        {
            if (!Directory.Exists(path)) return false;

            var folder = new DirectoryInfo(path);
            long currentFolderSize = FileHelper.FolderSize(folder);
            // A folder at least as large as expected passes, so extra files do not fail the check.
            bool result = currentFolderSize >= folderSize;

            if (!result)
            {
                SysLogsManager.Instance.AddError(
                    string.Format("解压报错{0}，\r\n解压大小为{1},实际为{2}", path, currentFolderSize, folderSize), "");
            }
            return result;
        }

        /// <summary>
        /// 解压某个压缩文件
        /// </summary>
        /// <param name="zipPackage"></param>
        /// <param name="targetFolder"></param>
        private void UnZip(FileInfo zipPackage, string targetFolder)
        {
            if (Directory.Exists(targetFolder)) {
                // The old folder is removed first, so a partial earlier extraction cannot make the
                // size check pass.
                Directory.Delete(targetFolder, true);
            }
            if (!File.Exists(zipPackage.FullName)) {
                SysLogsManager.Instance.AddLogs("*解压文件不存在：" + zipPackage.FullName);
                return;
            }
            // The archive is extracted into the shared temp root, not into targetFolder. The size
            // check therefore only passes if the archive itself contains the MySql or websever
            // folder.
            if (RarHandler.UnRar(zipPackage.FullName, _unZipTargetPath))
            {
                ShowBackStateMessage(BackStageProcessRuningState.Runing, string.Format("【{0}】文件解压成功", zipPackage.Name));
            }
            else
            {
                ShowBackStateMessage(BackStageProcessRuningState.Error, string.Format("【{0}】文件解压失败", zipPackage.Name));
            }

        }
    }
}
