/*
 * Starts and stops the local web and database server processes found under the working directory,
 * and reports progress through ShowMsgEvent. BeginLoad sets the spooler to start automatically and
 * starts it, and fires a background winsock reset. On the main host it then starts httpd and waits
 * for it with CheckApache, starts mysqld, and polls connectivity with ListenMySqlRunState. It runs
 * the configured update command when the PHP version reported differs from SystemValue.PhpVersion.
 * The start helpers return early when their process is already running, and _isRestarting keeps
 * RestartApache from running twice at once.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;
using BackStageProcess.BackStageService.BackStageProcessBase;

namespace BackStageProcess.BackStageService
{
    public class ServiceOperation : BackStageBase, IBackStageProcessRuning
    {
        /// <summary>
        /// Lock object guarding the first creation of _instance in Instance.
        /// </summary>
        private static readonly object SyncObj = new object();
        private static ServiceOperation _instance;

        /// <summary>
        ///     是否正在重启服务
        /// </summary>
        private bool _isRestarting;

        /// <summary>
        ///     动态判断Apache打开是否失败还去
        /// </summary>

        private static byte _restartCount;

        /// <summary>
        /// Private, so the only instance comes from Instance.
        /// </summary>
        private ServiceOperation()
        {
        }

 
        /// <summary>
        ///     实例对象
        /// </summary>
        public static ServiceOperation Instance
        {
            get
            {
                // Double-checked locking. The outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both passed the outer test from each
                // creating an instance.
                if (_instance == null)
                {
                    lock (SyncObj)
                    {
                        if (_instance == null)
                        {
                            _instance = new ServiceOperation();
                        }
                    }
                }
                return _instance;
            }
        }
        /// <summary>
        /// 启动服务列表
        /// </summary>
        public void BeginLoad(EventHandler<LoadStateEventArgs> loadCallback)
        {
            ShowMsgEvent += loadCallback;
            // The spooler is set to start automatically before it is started, so it also comes up
            // on later boots.
            StartProgram.ExecuteProcess("自动启动SPOOLER", "sc config spooler start= auto", false, 1000);
            StartProgram.ExecuteProcess("开启SPOOLER", "sc start spooler", false, 1000);
            // Returns at once, because the reset runs on a background scheduler and its result is
            // only logged; later steps do not wait for it.
            ResetWinSock();
            //如果是主机就启动服务
            if (SystemValue.IsMainHost)
            {
                RunApache(true);
                // When httpd still is not running after the CheckApache retries, the stage reports
                // Error and returns without sending Success.
                if (CheckApache() == false)
                {
                    if (StartProgram.CheckOtherProcessExists("360tray"))
                    {
                        SysLogsManager.Instance.AddLogs("请在360中加白名单和不要开到网购模式.");
                        ShowBackStateMessage(BackStageProcessRuningState.Error, "请在360中加白名单和不要开到网购模式.\r\n");
                    }
                    else
                    {
                        // Persists IsApacheUnzipOk as false before the error is reported.
                        ConfigManager.Instance.Config.IsApacheUnzipOk = false;
                        ConfigManager.Instance.SaveConfig();
                        ShowBackStateMessage(BackStageProcessRuningState.Error, "请联系售后处理，Web服务不能启动");
                    }
                    return;
                }
                RunMySql();
                // A false result means ListenMySqlRunState has already stopped the servers and
                // reported Error, so returning here leaves no Success message.
                if (!ListenMySqlRunState())
                {
                    return;
                }
                else
                {
                    var phpVersion = DataServiceHelper.GetPhpVersion();
                    // A null or empty version counts as a mismatch, so a database that reports no
                    // version is also updated.
                    if (string.IsNullOrEmpty(phpVersion) || phpVersion != SystemValue.PhpVersion)
                    {
                        //更新数据库
                        UpdateMySql();
                    }
                }
            }
            // Also reached directly on a host that is not the main host, where every server step
            // is skipped.
            ShowBackStateMessage(BackStageProcessRuningState.Success, "服务启动成功");
        }

        /// <summary>
        /// 特殊网络环境无法进行域名映射的解决，每次开机对网络进行重置
        /// </summary>
        private void ResetWinSock()
        {
            Observable.Start(() =>
            {
                try
                {
                    var result = StartProgram.ExcuteCmd("netsh winsock reset");
                    SysLogsManager.Instance.AddLogs("netsh winsock reset 执行结果：" + result);
                }
                catch (Exception ex)
                {
                    SysLogsManager.Instance.AddError("netsh winsock reset 错误" + ex.Message, "");
                }
            });
        }
        // 检查进程是否正常启动，不正常则重启
        private bool CheckApache()
        {
            // Makes up to ten checks with a one-second pause, calling RunApache(true) again after
            // each miss; RunApache does nothing once httpd is running. After ten misses the result
            // is false.
            for (int i = 0; i < 10; ++i)
            {
                if (StartProgram.CheckProcessExists("httpd")) return true;
                Thread.Sleep(1000);
                RunApache(true);
            }
            return false;
        }

        public void RestartApache()
        {
            // A second call made while a restart is in progress returns at once. The flag is
            // cleared on both the failure path and the success path.
            if (_isRestarting) return;
            _isRestarting = true;
            SysLogsManager.Instance.AddLogs("尝试重启APACHE MYSQL Start");
            // isRestart true makes RunApache count this attempt in the static _restartCount.
            RunApache(true, true);
            if (CheckApache() == false)
            {
                _isRestarting = false;
                return;
            }
            RunMySql();
            _isRestarting = false;
            SysLogsManager.Instance.AddLogs("尝试重启APACHE MYSQL  End");
        }

        /// <summary>
        /// Stops httpd through its stop script and then mysqld; each stop returns early if its
        /// process is not running.
        /// </summary>
        public void ClearProcess()
        {
            RunApache(false);
            ShutdownMySql();
        }

        private void ShutdownMySql()
        {
            if (StartProgram.CheckProcessExists("mysqld") == false)
            {
                return;
            }
            var shutdownCommand = Environment.CurrentDirectory + "\\MiroVelServiceTemp\\MySQL\\bin\\mysqladmin.exe -uDB_USER -pDB_PASSWORD -P6307 shutdown mysql &&exit";
            StartProgram.ExecuteProcess("停止mysql服务", shutdownCommand, false, 1000);
            // Polls every 100 ms for at most 100 rounds, about ten seconds. The logged time is
            // i*100, so mysqld gone on the 7th check logs 700.
            for (int i = 1; ; ++i)
            {
                Thread.Sleep(100);
                if (StartProgram.CheckProcessExists("mysqld") == false)
                {
                    SysLogsManager.Instance.AddLogs(string.Format("*** 尝试关闭mysqld服务，在{0}毫秒后关闭成功", i * 100));
                    return;
                }
                if (i >= 100)
                {
                    break;
                }
            }
            SysLogsManager.Instance.AddLogs("*** 尝试关闭mysqld服务，10秒都没能关闭");
        }

        public void RunApache(bool isStartBat, bool isRestart = false)
        {
            // The current directory is quoted where it is used in the command line.
            var currentDirectory = Environment.CurrentDirectory;
            // true starts httpd and false stops it.
            if (isStartBat)
            {
                string commad;
                // Checked before the restart counter, so an httpd that is already running does not
                // count as an attempt.
                if (StartProgram.CheckProcessExists("httpd"))
                {
                    SysLogsManager.Instance.AddLogs("*** httpd 进程已在运行中");
                    return;
                }
                if (isRestart)
                {
                    // _restartCount is a static byte. When it passes 50 it goes back to 0 and an
                    // error is logged, so the error recurs every 51 restart attempts.
                    _restartCount++;
                    if (_restartCount > 50)
                    {
                        _restartCount = 0;
                        SysLogsManager.Instance.AddError("尝试重启APACHE超过50次...", "【APACHE】");
                    }
                }
                SysLogsManager.Instance.AddLogs(string.Format("*** 正在启动httpd"));
                ShowBackStateMessage(BackStageProcessRuningState.Runing, "启动后台WEB服务...");
                var dirpath = string.Format("{0}\\MiroVelServiceTemp\\websever\\apache\\", currentDirectory);
                // With C:\App as the current directory, the server root is passed as
                // "C:\App\MiroVelServiceTemp\websever\apache\." and the config as
                // "...apache\conf\httpd.conf". The trailing dot means the quoted root does not end
                // in a backslash, which Windows argument parsing would read as escaping the
                // closing quote.
                commad = string.Format("\"{0}bin\\httpd.exe\"  -w -f \"{0}conf\\httpd.conf\" -d \"{0}.\"", dirpath);
                StartProgram.ExecuteProcess("Apache服务", commad, false, 1000);
            }
            else
            {
                // Stopping is skipped when no httpd process exists.
                if (StartProgram.CheckProcessExists("httpd") == false)
                {
                    return;
                }
                var stopCommand = string.Format("\"{0}\\MiroVelServiceTemp\\websever\\apache\\stop_apache.bat\"  &&exit", currentDirectory);
                StartProgram.ExecuteProcess("停止apache服务", stopCommand, false, 1000);
            }
        }

        /// <summary>
        /// 通过不断检查进程是否启动来检查服务是否正常启动
        /// </summary>
        private void RunMySql()
        {
            // Returns at once if mysqld is already running, with no Error.
            if (StartProgram.CheckProcessExists("mysqld"))
            {
                SysLogsManager.Instance.AddLogs("*** 数据库已在运行中");             
                return;
            }
            SysLogsManager.Instance.AddLogs(string.Format("*** 正在启动数据库"));
            ShowBackStateMessage(BackStageProcessRuningState.Runing, "正在启动数据库...");
            var startCommand = string.Format("{0}\\MiroVelServiceTemp\\MySQL\\bin\\mysqld.exe --standalone", Environment.CurrentDirectory);
            StartProgram.ExecuteProcess("正在启动数据库服务", startCommand, false, 1000);
            // Up to five rounds, each making 20 checks 100 ms apart (about two seconds) and then
            // launching mysqld again. That makes six launches at most, and Error is sent right
            // after the last relaunch without a further check.
            for(int j=0;j<5;j++)
            {
                for (int i = 1; ; ++i)
                {
                    Thread.Sleep(100);
                    if (StartProgram.CheckProcessExists("mysqld"))
                    {
                        SysLogsManager.Instance.AddLogs("*** mysqld启动成功");
                        return;
                    }
                    if (i >= 20)
                    {
                        break;
                    }
                }
                StartProgram.ExecuteProcess("正在重新启动数据库服务", startCommand, false, 1000);
            }
            
            // Reports Error but returns normally, so callers learn of the failure only through
            // this message or later checks such as ListenMySqlRunState.
            ShowBackStateMessage(BackStageProcessRuningState.Error, "数据库启动失败");
        }

        /// <summary>
        /// 检测数据库运行状态
        /// </summary>
        /// <returns></returns>
        private bool ListenMySqlRunState()
        {
            // Checks connectivity with IsMysqlAvailable every 100 ms. When checkTimes passes 6
            // (the 7th failed check), it stops both servers, kills other processes and reports
            // Error.
            var checkTimes = 0;
            while (true)
            {
                // While RestartApache is running, the loop repeats here without sleeping or
                // counting, so a restart holds off the failure count.
                if (_isRestarting)
                    continue;
                ShowBackStateMessage(BackStageProcessRuningState.Runing, "检查数据库运行状态...");
                if (DataServiceHelper.IsMysqlAvailable()) return true;
                checkTimes++;
                if (checkTimes > 6)
                {
                    ClearProcess();
                    StartProgram.KillOtherProcess();
                    if (StartProgram.CheckOtherProcessExists("360tray"))
                    {
                        SysLogsManager.Instance.AddLogs("请在360中加白名单和不要开到网购模式.");
                        ShowBackStateMessage(BackStageProcessRuningState.Error, "请在360中加白名单和不要开到网购模式.");
                    }
                    else
                    {
                       
                        ConfigManager.Instance.Config.IsApacheUnzipOk = false;
                        ConfigManager.Instance.SaveConfig();
                        ShowBackStateMessage(BackStageProcessRuningState.Error, "web服务启动失败，请联系客服.");
                    }
                   
                    return false;
                }
                Thread.Sleep(100);
            }
        }

        /// <summary>
        ///  更新数据库
        /// </summary>
        private void UpdateMySql()
        {
            try
            {
                ShowBackStateMessage(BackStageProcessRuningState.Runing, "更新数据库...");
                // The configured update command runs at most three times.
                var updateCount = 3;
                while (updateCount > 0)
                {
                    var result = StartProgram.ExcuteCmd(ConfigManager.Instance.Config.MySqlUpdateCommand);
                    if (ConfigManager.Instance.Config.IsDebugMode)
                    {
                        SysLogsManager.Instance.AddLogs("数据库更新结果:\r\n" + result);
                    }
                    --updateCount;
                    // The output is checked in lower case. Any mention of error, failed or the
                    // missing mysqlext connection restarts mysqld and retries, and after the third
                    // failed run a message is shown and the loop ends. Output without those words
                    // ends the loop as success.
                    if (result.ToLower().Contains("error") || result.ToLower().Contains("database connection \"mysqlext\" is missing") || result.ToLower().Contains("failed"))
                    {
                        SysLogsManager.Instance.AddLogs("数据库更新失败，重启mysql，并更新数据库...");
                        ShutdownMySql();
                        RunMySql();
                        ShowBackStateMessage(BackStageProcessRuningState.Runing, "更新数据库...");
                        if (updateCount == 0)
                        {
                            HttpBaseHelper.Instance.ShowMessage("更新数据库失败,请检查系统日志或者联系客服", "");
                            break;
                        }
                    }
                    else if (result.ToLower().Contains("failed"))
                    {
                        if (updateCount == 0)
                        {
                            HttpBaseHelper.Instance.ShowMessage("更新数据库失败,请检查系统日志或者联系客服", "");
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                Thread.Sleep(100);
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so BeginLoad still goes on to report
                // Success.
                SysLogsManager.Instance.AddLogs(ex.Message);
            }
        }
    }
}
