/*
 * Starts, inspects and stops Windows processes for the application. ExecuteProcess launches a
 * command line through the native CreateProcess call with no window, optionally waits, and reads
 * the exit code. It reports failures through logs and an alert e-mail whose body comes from
 * GetContent. Other helpers check or kill processes by name, run cmd.exe or any executable with
 * redirected output, and read drive letters and free disk space. CloseUsingPort frees a TCP port
 * by running netstat, tasklist and taskkill through RunExe.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.Management;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;

namespace LorveZo.Tool.Common
{
    /// <summary>
    /// 启动程序
    /// </summary>
    public class StartProgram
    {
        /// <summary>
        /// 启动进程的快捷操作
        /// </summary>
        /// <param name="lpApplicationName">非空。一个指向以空字符结尾的、用来指定可执行模块的字符串。字符串可以是模块的全路径名，也可以是相对于当前目录的相对路径名。这个参数可以为NULL，这种情况下，模块名要通过参数lpCommandLine来提供。</param>
        /// <param name="lpCommandLine">用于指定要执行的命令行，在执行终点上以程序名开头。如果应用程序名是NULL，命令行中程序名和参数用空格隔开。这个参数可以为NULL，这种情况下执行的进程的程序名必须在参数lpApplicationName中指定。</param>
        /// <param name="lpProcessAttributes">一个结构，指定是否可以继承已创建的进程对象的句柄。如果lpProcessAttributes参数为NULL（默认），进程对象不能被继承。</param>
        /// <param name="lpThreadAttributes">一个结构，指定是否可以继承已创建的线程对象的句柄。如果lpThreadAttributes参数为NULL（默认），线程对象不能被继承。</param>
        /// <param name="bInheritHandles">父进程创建的每个打开的、可以被继承的句柄是否可以被新的进程继承。如果这个参数为TRUE，每个可以被继承的句柄将被继承。</param>
        /// <param name="dwCreationFlags">用于指定优先级类以及传递给系统的创建进程的选项，也可以被设置为创建的环境。如果NULL指针被传递到lpEnvironment，那么执行进程（也就是调用CreateProcess的进程）的环境变量作为新进程的环境变量。如果不为空，要确保环境块的格式正确。</param>
        /// <param name="lpEnvironment">指向执行进程的环境块的指针。</param>
        /// <param name="lpCurrentDirectory">用来指定可执行进程的工作路径，必须是一个包含驱动器符的绝对路径。如果目录为空，操作系统使用父进程的驱动器和目录创建新进程。</param>
        /// <param name="lpStartupInfo">指向一个STARTUPINFO结构，用来指定进程主窗口的显示特性（如显示、隐藏、大小、颜色、标题等）。这个结构的另一个功能是继承。</param>
        /// <param name="lpProcessInformation">指向这样一个结构，在生成进程时，系统通过这个机构返回新进程的信息。调用进程负责在不需要这些句柄的时候使用CloseHandle函数来关闭句柄。</param>
        /// <returns></returns>
        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode)]
        internal static extern bool CreateProcess(
            StringBuilder lpApplicationName,
            StringBuilder lpCommandLine,
            SECURITY_ATTRIBUTES lpProcessAttributes,
            SECURITY_ATTRIBUTES lpThreadAttributes,
            bool bInheritHandles,
            int dwCreationFlags,
            StringBuilder lpEnvironment,
            StringBuilder lpCurrentDirectory,
            ref STARTUPINFO lpStartupInfo,
            ref PROCESS_INFORMATION lpProcessInformation
            );

        /// <summary>
        /// 安全属性
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class SECURITY_ATTRIBUTES
        {
            /// <summary>
            /// Because SECURITY_ATTRIBUTES is a class, ExecuteProcess can pass null for it, which
            /// marshals as a null pointer and leaves the process and thread handles
            /// non-inheritable.
            /// </summary>
            public int nLength;
            public string lpSecurityDescriptor;
            public bool bInheritHandle;
        }

        /// <summary>
        /// 进程信息
        /// </summary>
        public struct PROCESS_INFORMATION
        {
            public IntPtr hProcess; //创建的新进程的句柄
            public IntPtr hThread;  //创建的新进程的主线程句柄
            public int dwProcessId; //新进程的全局进程标识符
            public int dwThreadId;  //新进程的主线程的全局线程标识符
        }


        /// <summary>
        /// 开始信息
        /// </summary>
        public struct STARTUPINFO
        {
            public int cb;
            public string lpReserved;
            public string lpDesktop;
            public int lpTitle;
            public int dwX;
            public int dwY;
            public int dwXSize;
            public int dwYSize;
            public int dwXCountChars;
            public int dwYCountChars;
            public int dwFillAttribute;
            public int dwFlags;
            public int wShowWindow;
            public int cbReserved2;
            public byte lpReserved2;
            public IntPtr hStdInput;
            public IntPtr hStdOutput;
            public IntPtr hStdError;
        }


        [DllImport("kernel32.dll")]
        internal static extern int GetStartupInfo(ref STARTUPINFO lpStartupInfo);



        /// <summary>
        /// Waits until the handle is signalled, which for a process handle means it has exited, or
        /// until dwMilliseconds passes.
        /// </summary>
        [DllImport("Kernel32.dll")]
        internal static extern uint WaitForSingleObject(IntPtr hHandle, uint dwMilliseconds);

        [DllImport("Kernel32.dll")]
        internal static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// Writes the exit code, or the still-active value while the process is running, into
        /// lpExitCode.
        /// </summary>
        [DllImport("Kernel32.dll")]
        private static extern bool GetExitCodeProcess(IntPtr hProcess, ref uint lpExitCode);


        /// <summary>
        /// Process names are given without the .exe extension. Any exception while listing
        /// processes gives false, the same as no match.
        /// </summary>
        public static bool CheckProcessExists(string processName)
        {
            try
            {
                //  YN_Client的进程名
                Process[] processes = Process.GetProcessesByName(processName);

                return processes.Any();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 检查其他进程是否已在运行
        /// </summary>
        /// <param name="processName">msqld、httpd、YN_Client</param>
        /// <returns></returns>
        public static bool CheckOtherProcessExists(string processName)
        {
            try
            {
                //  YN_Client的进程名
                Process[] processes = Process.GetProcessesByName(processName);

                return processes.Any();
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// 强制关闭3个进程
        /// </summary>
        public static void KillOtherProcess()
        {
            // httpd and mysqld are killed wherever they run; CefSharp.BrowserSubprocess is killed
            // only under the path rule in CheckOtherProcessKill.
            CheckOtherProcessKill("httpd");
            CheckOtherProcessKill("mysqld");
            CheckOtherProcessKill("CefSharp.BrowserSubprocess");
        }

        /// <summary>
        /// 检查其他进程是否已在运行,并关闭
        /// </summary>
        /// <param name="processName">msqld、httpd、YN_Client</param>
        /// <returns></returns>
        private static void CheckOtherProcessKill(string processName)
        {
            try
            {
                //  YN_Client的进程名
                Process[] processes = Process.GetProcessesByName(processName);

                if (!processes.Any())
                    return;

                foreach (var item in processes)
                {
                    // Only Cef subprocesses whose executable path contains yn_client, compared in
                    // lower case, are killed; other processes with this name keep running.
                    if (processName.StartsWith("Cef"))
                    {
                        if (item.MainModule.FileName.ToLower().Contains("yn_client"))
                        {
                            item.Kill();
                        }
                    }
                    else
                    {
                        item.Kill();
                    }
                }
            }
            catch (Exception ex)
            {
                // The catch sits outside the loop, so an exception on one process, such as reading
                // MainModule of a process that cannot be opened, ends the loop and leaves the
                // remaining processes of that name running.
                SysLogsManager.Instance.AddLogs(string.Format("Kill进程 {0} 某一项出现异常, 原因：{1}", processName, ex.Message));
            }
        }

        /// <summary>
        /// 执行相关的程序
        /// </summary>
        /// <param name="application">程序</param>
        /// <param name="bolWaite">是否要等待程序执行完成</param>
        /// <param name="waiteTime">等待时间</param>
        public static string ExecuteProcess(string taskName, string application, bool bolWaite = false, uint waiteTime = 1000)
        {
            // Stays empty when the task counts as finished or still running. It becomes a short
            // failure text when the process cannot be started, exits with code 0 outside the
            // database-update task, or throws.
            string result = string.Empty;
            try
            {
                Stopwatch sw = new Stopwatch();
                STARTUPINFO StartupInfo;
                StartupInfo = new STARTUPINFO();

                PROCESS_INFORMATION _Process_Infomation;
                _Process_Infomation = new PROCESS_INFORMATION();

                sw.Start();
                StartupInfo.dwFlags = 0;
                StartupInfo.wShowWindow = 0;  //SW_HIDE 显示方式

                // lpApplicationName is null, so the executable is taken from the first token of
                // the command line; the command line is passed as a StringBuilder because the
                // Unicode CreateProcess may write into that buffer.
                if (!CreateProcess(null,
                                    new StringBuilder(application),
                                    null,
                                    null,
                                    false,
                                    0x08000000,     // CREATE_NO_WINDOW (使用隐含窗口)
                                    null,
                                    null,
                                    ref StartupInfo,
                                    ref _Process_Infomation))
                {
                    SysLogsManager.Instance.AddLogs(string.Format("{0} 启动失败", taskName));
                    return "启动失败";
                }


                if (bolWaite)
                {
                    // Waits at most waiteTime ms (default 1000); without bolWaite the exit code is
                    // read at once, and a process still running then reports the non-zero
                    // still-active value.
                    WaitForSingleObject(_Process_Infomation.hProcess, waiteTime);
                }

                uint code = 0;

                GetExitCodeProcess(_Process_Infomation.hProcess, ref code);

                // Both handles from CreateProcess are closed after the exit code is read; closing
                // them does not stop the process.
                CloseHandle(_Process_Infomation.hProcess);
                CloseHandle(_Process_Infomation.hThread);

                // An exit code of 0 counts as success only for a task whose name contains the
                // database-update text; any other task is reported as a failed start.
                if (code == 0)
                {
                    if (taskName.Contains("开始更新数据库"))
                    {
                        result = "";
                    }
                    else
                    {

                        result = "程序启动失败";
                        SysLogsManager.Instance.AddLogs(string.Format("{0} 启动失败", taskName));
                    }
                }
                else
                {
                    sw.Stop();
                    // Non-zero codes, including the still-active value, end here. Elapsed time is
                    // measured from before CreateProcess. At 60 seconds or more (e.g. 61000 ms ×
                    // 0.001 = 61) an alert mail and a log entry are sent; otherwise only a
                    // task-ended log is written. The result stays empty in both cases.
                    if (sw.ElapsedMilliseconds * 0.001 >= 60)
                    {
                        string content = GetContent();
                        content += taskName + "启动失败";
                        SmtpHelper.SendMessageByThead(taskName + "启动失败", content);
                        SysLogsManager.Instance.AddLogs(string.Format("{0}{1}{2}", taskName + "启动失败", Environment.NewLine, content));
                    }
                    else
                    {
                        SysLogsManager.Instance.AddLogs(string.Format("{0} 任务结束", taskName));
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception also triggers an alert mail; SmtpHelper queues it on a pool
                // thread, so this call does not wait for delivery.
                SmtpHelper.SendMessageByThead(taskName + "启动失败", ex.Message);
                SysLogsManager.Instance.AddLogs(string.Format("{0}{1}{2}", taskName + "启动失败", Environment.NewLine, ex.Message));
                result = "启动异常，请联系技术支持";
            }

            return result;
        }

        /// <summary>
        /// 获取邮件内容
        /// </summary>
        /// <returns></returns>
        public static string GetContent()
        {
            // Builds an HTML fragment for the alert mail; entries are separated by </br> markup,
            // and the mail is sent with an HTML body.
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("商户：{0}</br>", SystemValue.UserName);
            sb.AppendFormat("设备号：{0}</br>", ConfigManager.Instance.Config.GUID);
            sb.AppendFormat("连接地址:{0}</br>", ConfigManager.Instance.Config.Server.Address);
            sb.AppendFormat("操作系统：{0},操作系统位数：{1}</br>", GetOperationSystem(), Environment.Is64BitOperatingSystem ? "64位" : "32位");
            sb.AppendFormat("报错时间：{0}</br>", DateTime.Now);
            return sb.ToString();
        }

        /// <summary>
        /// 获取操作系统
        /// </summary>
        /// <returns></returns>
        public static string GetOperationSystem()
        {
            string os = string.Empty;
            Version ver = Environment.OSVersion.Version;
            // Maps the reported major.minor version to a name: 5.0 Win 2000, 5.1 XP, 6.0 Vista,
            // 6.1 Win 7; any other version, such as 6.2 or 10.0, gives the unknown text.
            if (ver.Major == 5 && ver.Minor == 1)
            {
                os = "Win XP";
            }
            else if (ver.Major == 6 && ver.Minor == 0)
            {
                os = "Win Vista";
            }
            else if (ver.Major == 6 && ver.Minor == 1)
            {
                os = "Win 7";
            }
            else if (ver.Major == 5 && ver.Minor == 0)
            {
                os = "Win 2000";
            }
            else
            {
                os = "未知";
            }
            return os;
        }

        /// <summary>
        /// 执行cmd
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static string ExcuteCmd(string cmd)
        {
            Process p = new Process();
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
            // The command is sent on stdin followed by exit so cmd.exe terminates and ReadToEnd
            // can return; the result is everything cmd.exe wrote to stdout before exiting.
            p.StandardInput.WriteLine(cmd);
            p.StandardInput.WriteLine("exit");
            // Error lines are read asynchronously, but no ErrorDataReceived handler is attached,
            // so they are not returned.
            p.BeginErrorReadLine();
            string strRst = p.StandardOutput.ReadToEnd();
            p.Close();
            return strRst;
        }


        /// <summary>
        /// 运行exe
        /// </summary>
        /// <param name="exePath">exe路径</param>
        /// <param name="arguments">参数</param>
        /// <param name="output">執行結果</param>
        /// <param name="error">执行错误时的日志</param>
        public static void RunExe(string exePath, string arguments, out string output, out string error)
        {
            // Output and error are both read to the end before WaitForExit, so the call blocks
            // until the process closes its streams and exits.
            using (Process p = new Process())
            {
                p.StartInfo.FileName = exePath;
                p.StartInfo.Arguments = arguments;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.Verb = "RunAs";
                p.Start();
                // Stderr is read in the background while stdout is read, so a child that fills
                // the stderr pipe first does not stall.
                var errorTask = p.StandardError.ReadToEndAsync();
                output = p.StandardOutput.ReadToEnd();
                error = errorTask.Result;
                p.WaitForExit();
                p.Close();
            }
        }

        /// <summary>
        /// 关闭端口占用
        /// </summary>
        /// <param name="port"></param>
        public static void CloseUsingPort(ushort port)
        {
            try
            {
                SysLogsManager.Instance.AddLogs(string.Format("正在关闭被占用的端口:{0}", port));
                string output = "";
                string error = "";
                // cmd /c runs the pipeline netstat -aon | findstr port and exits; output holds the
                // filtered connection table.
                RunExe("cmd.exe", string.Format("/c netstat -aon|findstr \"{0}\"", port), out output, out error);
                // An empty result, meaning no netstat line mentions the port, ends the method with
                // only the opening log entry.
                if (!string.IsNullOrEmpty(output))
                {
                    // findstr matches the port anywhere in a line, so the line whose local
                    // address ends with the port is picked from the netstat output.
                    string[] lines = output.Trim().Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    if (lines != null && lines.Length > 0)
                    {
                        // Columns are split on runs of spaces; the local address is the second
                        // column and the PID is the last one.
                        string taskid = null;
                        foreach (string line in lines)
                        {
                            string[] cols = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                            if (cols.Length >= 4 && cols[1].EndsWith(":" + port))
                            {
                                taskid = cols[cols.Length - 1];
                                break;
                            }
                        }
                        if (taskid != null)
                        {
                            // The tasklist lookup only logs which process owns the port before it
                            // is killed.
                            RunExe("cmd.exe", "/c tasklist|findstr \"" + taskid + "\"", out output, out error);
                            if (!string.IsNullOrEmpty(output))
                            {
                                SysLogsManager.Instance.AddLogs(string.Format("占用端口的进程信息:{0}",output));
                            }
                            // taskkill /t -f forcibly ends the process and its child processes;
                            // any text on stderr counts as failure and returns before the success
                            // log.
                            RunExe("cmd.exe", string.Format("/c taskkill /pid {0} -t -f", taskid), out output, out error);
                            if (!string.IsNullOrEmpty(error))
                            {
                                SysLogsManager.Instance.AddLogs(string.Format("关闭端口出错:{0}",error));
                                return;
                            }                            
                            SysLogsManager.Instance.AddLogs(string.Format("成功关闭被占用的端口:{0}", port));
                        }
                        else
                        {
                            // Reached when no line has the port in its local address column, for
                            // example when it appears only as a remote port.
                            SysLogsManager.Instance.AddLogs(string.Format("关闭端口失败:{0},cmd result:{1}", port, output));
                        }
                    }
                    else
                    {
                        SysLogsManager.Instance.AddLogs(string.Format("关闭端口失败:{0},cmd result:{1}", port, output));
                    }
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs(ex, "关闭端口失败");
            }
        }

        /// <summary>
        /// 获取系统盘符
        /// </summary>
        /// <returns></returns>
        public static string GetSystemDrive()
        {
            try
            {
                // Expands the system drive variable, a value of the form C: without a trailing
                // backslash.
                return Environment.ExpandEnvironmentVariables(@"%systemdrive%");
            }
            catch (Exception)
            {

                return "";
                
            }
        }

        /// <summary>
        /// 获取当前目录盘符
        /// </summary>
        /// <returns></returns>
        public static string GetCurrentCurrentDirectoryDrive()
        {
            try
            {
                // Example: D:\work\app splits into D:, work and app, and D: is returned; a path
                // that splits into nothing throws on targs[0] and yields the empty string through
                // the catch.
                string drive = Environment.CurrentDirectory;
                string[] targs = drive.Split(new string[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
                if (targs != null)
                {
                    return targs[0];
                }
            }
            catch (Exception)
            {

            }
            return "";

        }

        /// <summary>
        /// 获取硬盘号的可用空间，单位MB（传入格式为形如"C:"）
        /// </summary>
        /// <param name="str_HardDiskName"></param>
        /// <returns></returns>
        public static long GetHardDiskSpace(string str_HardDiskName)
        {
            // 100 is returned when the drive is not found or the lookup throws.
            long totalFreeSpace = 100;
            try
            {
                // DriveInfo names end with a backslash, so C: becomes C:\ to match exactly; the
                // comparison is case-sensitive, so c: does not match.
                str_HardDiskName = str_HardDiskName + @"\";
                DriveInfo[] drives = DriveInfo.GetDrives();
                foreach (DriveInfo drive in drives)
                {
                    if (drive.Name == str_HardDiskName)
                    {
                        // Total free bytes divided by 1048576 and truncated; e.g. 5368709120 bytes
                        // gives 5120 MB.
                        totalFreeSpace = (long)(drive.TotalFreeSpace / (1024.0 * 1024.0));
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
            return totalFreeSpace;
        }
    }
}
