/*
 * Stops, starts and resets a local MySQL and Apache setup kept under a MiroVelServiceTemp folder
 * inside a given directory, and reports each step through a caller-supplied message delegate.
 * StopService and StartService call the private MySQL and Apache helpers in opposite orders.
 * DelLocalConfig first stops both servers, then deletes config files, logs, caches and the server
 * folders, moves module files into Modules and clears the PHP cache. The only state shared between
 * calls is the MySQL start-attempt counter.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using LorveZo.Tool.Common;

namespace InitConfig
{
    public class InitConfigManager
    {
        /// <summary>
        /// Receives every progress and error message; the manager writes nothing to the console
        /// itself.
        /// </summary>
        public delegate void DgeMessage(string msg);


        private DgeMessage _messageCallback;

        /// <summary>
        /// MySQL的启动次数
        /// </summary>
        private int _mySqlCount = 0;

        /// <summary>
        /// The callback is invoked without a null check, so a null delegate makes the first
        /// reported step throw NullReferenceException.
        /// </summary>
        public InitConfigManager(DgeMessage messageCallback)
        {
            _messageCallback = messageCallback;
        }

        /// <summary>
        /// 停止服务
        /// </summary>
        /// <param name="targetPath">停止的目录</param>
        public void StopService(string targetPath)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(targetPath);
            // FullName resolves relative input, and trimming the trailing backslash keeps the
            // later "{0}\\..." concatenations from producing doubled separators, e.g. "C:\app\"
            // becomes "C:\app".
            var path = directoryInfo.FullName.TrimEnd('\\');

            _messageCallback("关闭数据库");
            ShutdownMySql(path);

            _messageCallback("停掉Apache服务");
            RunApache(path, false);

            _messageCallback("关闭服务完成。");
        }

        /// <summary>
        /// 开启服务
        /// </summary>
        /// <param name="targetPath">开启的目录</param>
        public void StartService(string targetPath)
        {
            //开启数据库
            _messageCallback("开启数据库");
            // Unlike StopService, the path is passed as given, not normalized through
            // DirectoryInfo.
            StartMySql(targetPath);
            // Gives mysqld a second before Apache is launched.
            System.Threading.Thread.Sleep(1000);

            //开启apache
            _messageCallback("开启服务");
            RunApache(targetPath, true);
            _messageCallback("开启服务完成");
        }
        public void DelLocalConfig(string targetPath)
        {
            // Any exception from a step below is caught at the end and reported, so the steps
            // after the failing one are skipped.
            try
            {
                var localDir = new DirectoryInfo(targetPath);
                if (!localDir.Exists)
                {
                    _messageCallback(string.Format("路径不存在：【{0}】", targetPath));
                    return;
                }

                var path = localDir.FullName.TrimEnd('\\');

                _messageCallback("关闭数据库进程");
                // Both servers are stopped first because their files under MiroVelServiceTemp are
                // deleted further down.
                ShutdownMySql(path);

                _messageCallback("停掉Apache服务");
                RunApache(path,false);


                // Built from the raw targetPath rather than the trimmed path; both publish and
                // publish.zip are removed before the config cleanup.
                var publishPath = string.Format("{0}\\publish", targetPath);

                if (Directory.Exists(publishPath))
                {
                    Directory.Delete(publishPath, true);   //删除旧版本
                }

                //删除publish.zip
                var publichzippath = Path.Combine(targetPath, "publish.zip");
                if (File.Exists(publichzippath))
                    File.Delete(publichzippath);

                _messageCallback("清理publish文件夹");
                //删除配置文件
                var deleteFilePath = string.Format("{0}\\{1}", path, "LorveZoConfig.xml");
                if (File.Exists(deleteFilePath))
                {
                    File.Delete(deleteFilePath);
                    _messageCallback("删除配置文件【LorveZoConfig.xml】成功");
                }
                deleteFilePath = string.Format("{0}\\{1}", path, "SystemConfig.xml");
                if (File.Exists(deleteFilePath))
                {
                    File.Delete(deleteFilePath);
                    _messageCallback("删除配置文件【SystemConfig.xml】成功");
                }
                deleteFilePath = string.Format("{0}\\{1}", path, "QUADETRA.WpfClient.Upgrade.pdb");
                if (File.Exists(deleteFilePath))
                {
                    File.Delete(deleteFilePath);
                    _messageCallback("删除YN.WpfClient.Upgrade.pdb成功");
                }
                deleteFilePath = string.Format("{0}\\{1}", path, "debug.log");
                if (File.Exists(deleteFilePath))
                {
                    File.Delete(deleteFilePath);
                    _messageCallback("删除日志【debug.log】成功");
                }

                // Here both files and subfolders are removed, but the cache folder itself is kept.
                var cachePath = string.Format("{0}\\cache", path);
                if (Directory.Exists(cachePath))
                {
                    var di = new DirectoryInfo(cachePath);
                    foreach (var file in di.GetFiles())
                    {
                        File.Delete(file.FullName);
                    }

                    foreach (var dir in di.GetDirectories())
                    {
                        dir.Delete(true);
                    }

                    _messageCallback("清理cache完成");
                }

                //cookies
                var cookiesPath = string.Format("{0}\\cookies", path);
                var cookiesDi = new DirectoryInfo(cookiesPath);
                // Only top-level files are deleted; subfolders of cookies, logs and qrcode stay in
                // place.
                if (Directory.Exists(cookiesPath))
                {
                    foreach (var file in cookiesDi.GetFiles())
                    {
                        File.Delete(file.FullName);
                    }

                    _messageCallback("清理cookies完成");
                }

                //logs
                var logsPath = string.Format("{0}\\logs", path);
                var logsDi = new DirectoryInfo(logsPath);
                if (Directory.Exists(logsPath))
                {
                    foreach (var file in logsDi.GetFiles())
                    {
                        File.Delete(file.FullName);
                    }

                    _messageCallback("清理logs完成");
                }

                //QrCode
                var qrcodePath = string.Format("{0}\\qrcode", path);
                var QrCodeDi = new DirectoryInfo(qrcodePath);
                if (Directory.Exists(qrcodePath))
                {
                    foreach (var file in QrCodeDi.GetFiles())
                    {
                        File.Delete(file.FullName);
                    }

                    _messageCallback("清理logs完成");
                }


                // Deleting these folders removes the server binaries, so a later StartService
                // under the same path finds nothing to launch.
                if (Directory.Exists(string.Format("{0}\\MiroVelServiceTemp\\websever", path)))
                {
                    var webSeverDir = new DirectoryInfo(string.Format("{0}\\MiroVelServiceTemp\\websever", path));
                    webSeverDir.Delete(true);
                }
                if (Directory.Exists(string.Format("{0}\\MiroVelServiceTemp\\MySql", path)))
                {
                    var mySqlDir = new DirectoryInfo(string.Format("{0}\\MiroVelServiceTemp\\MySql", path));
                    mySqlDir.Delete(true);
                }
                _messageCallback("删除websever和MySql文件夹完成");
                // Each root file whose name contains the module prefix is moved into Modules,
                // replacing a file of the same name; if the Modules folder is missing, File.Move
                // throws and the catch reports failure.
                var rootDir = new DirectoryInfo(path);
                //移动dll
                foreach (var file in rootDir.GetFiles().Where(file => file.Name.Contains("QUADETRA.Modules")))
                {
                    var sourcePath = file.FullName;
                    var moduleTargetPath = string.Format("{0}\\Modules\\{1}", path, file.Name);
                    if (File.Exists(moduleTargetPath))
                    {
                        File.Delete(moduleTargetPath);
                    }
                    File.Move(sourcePath, moduleTargetPath);
                }

                // Uses the process working directory, not targetPath, to locate the PHP cache.
                DeletePhpCache();

                _messageCallback("【初始化完成】");
            }
            catch (Exception e)
            {
                _messageCallback("【初始化失败】" + e.Message);
            }
        }

        /// <summary>
        /// 删除PHP缓存文件
        /// </summary>
        private void DeletePhpCache()
        {

            //清理缓存
            var cachepath = string.Format("{0}\\MiroVelServiceTemp\\csharpphp\\webapp\\tmp\\cache",
                Environment.CurrentDirectory);
            //models 文件夹
            var modelspath = string.Format("{0}\\models", cachepath);
            // Only files directly inside models and persistent are deleted; the completion
            // messages are sent even when a folder does not exist.
            var filesDi = new DirectoryInfo(modelspath);
            if (filesDi.Exists)
            {
                foreach (var file in filesDi.GetFiles())
                {
                    File.Delete(file.FullName);
                }
            }
            _messageCallback("删除PHP models缓存文件完成");
            //persistent 文件夹
            var persistentpath = string.Format("{0}\\persistent", cachepath);
            var persistentDi = new DirectoryInfo(persistentpath);
            if (persistentDi.Exists)
            {
                foreach (var file in persistentDi.GetFiles())
                {
                    File.Delete(file.FullName);
                }
            }
            _messageCallback("删除PHP persistent缓存文件完成");

        }

        /// <summary>
        /// 启动MySql
        /// </summary>
        /// <param name="targetPath"></param>
        private void StartMySql(string targetPath)
        {
            // The counter is a field and is set back to the first attempt on every call. It limits
            // how many start attempts a single call makes.
            _mySqlCount = 1;

            _messageCallback("正在启动数据库");

            // The same process check decides both whether to launch and whether a launch
            // succeeded.
            var isexit = StartProgram.CheckProcessExists("mysqld");
            // If mysqld is already running, nothing is launched. The counter has still been
            // set.
            if (isexit)
            {
                return;
            }
            // The --standalone switch is part of the same string as the executable path and is
            // passed to ExecuteProcess as one value.
            var fileName = string.Format("{0}\\MiroVelServiceTemp\\MySQL\\bin\\mysqld.exe --standalone", targetPath);
            StartProgram.ExecuteProcess("正在启动数据库服务", fileName, false);
            System.Threading.Thread.Sleep(1000);

            var checkResult = StartProgram.CheckProcessExists("mysqld");
            // With the counter starting at 1, the loop relaunches at most nine times (counter 1 to
            // 9), giving up to ten launches in all; the first failed check has a one-second wait
            // before it, the retries do not.
            for (; !checkResult && _mySqlCount < 10; _mySqlCount++)
            {
                _messageCallback("正在重新启动数据库服务" + _mySqlCount);
                StartProgram.ExecuteProcess("正在重新启动数据库服务", fileName, false);
                isexit = StartProgram.CheckProcessExists("mysqld");
                if (isexit)
                {
                    // Setting 20 pushes the counter past the limit; checkResult being true already
                    // ends the loop on the next test.
                    _mySqlCount = 20;
                    checkResult = true;
                    System.Threading.Thread.Sleep(1000);
                }
            }

            if (!checkResult)
            {
                _messageCallback("启动数据库失败！");
            }

        }

        /// <summary>
        /// 关闭MySql
        /// </summary>
        private void ShutdownMySql(string targetPath)
        {
            var filepath = targetPath + "\\MiroVelServiceTemp\\MySQL\\bin\\mysqladmin.exe";
            // If mysqladmin.exe is absent, for instance after DelLocalConfig removed the MySQL
            // folder, shutdown is skipped silently.
            if (!File.Exists(filepath)) 
                return;

            // The commands run inside a cmd.exe session fed through redirected standard input
            // instead of starting mysqladmin directly.
            var p = new Process
            {
                StartInfo =
                {
                    FileName = "cmd.exe",
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true
                }
            };

            p.Start();
            // Writing e.g. "D:" switches the shell to the drive of the current directory before
            // the command runs.
            var currentPath = Environment.CurrentDirectory[0] + ":";
            p.StandardInput.WriteLine(currentPath);//获取盘符
            var exePath = "\"" + filepath + "\" -uDB_USER -pDB_PASSWORD -P6307 shutdown mysql";
            p.StandardInput.WriteLine(exePath);
            p.StandardInput.Flush();
            // Without "exit" the shell would keep waiting for input and WaitForExit would never
            // return.
            p.StandardInput.WriteLine("exit");
            p.WaitForExit();
        }

        /// <summary>
        /// 启动apache
        /// </summary>
        /// <param name="targetPath"></param>
        /// <param name="isStartBat">是否启动start_apache.bat</param>
        private void RunApache(string targetPath, bool isStartBat)
        {
            if (isStartBat)
            {
                _messageCallback("启动Apache服务");
                var httpdPath = String.Format("{0}\\MiroVelServiceTemp\\websever\\apache\\", targetPath);
                // httpdPath ends with a backslash, so "{0}." becomes "...\apache\." and points the
                // server root at the apache folder itself; -f names its httpd.conf.
                var exePathNew = String.Format("\"{0}bin\\httpd.exe\"  -w -f \"{0}conf\\httpd.conf\" -d \"{0}.\"", httpdPath);
                StartProgram.ExecuteProcess("启动apache服务", exePathNew, false);
            }
            else
            {
                // The stop script runs only while an httpd process is found, so stopping an
                // already stopped server does nothing.
                if (!StartProgram.CheckProcessExists("httpd"))
                {
                    return;
                }
                var exepath = string.Format("\"{0}\\MiroVelServiceTemp\\websever\\apache\\stop_apache.bat\"  &&exit", targetPath);
                StartProgram.ExecuteProcess("停止apache服务", exepath, false);
                System.Threading.Thread.Sleep(100);
            }
        }
    }
}
