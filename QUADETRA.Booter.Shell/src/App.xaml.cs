/*
 * Starts the WPF shell only when a "MiroVelServiceTemp" folder exists under the current directory,
 * and otherwise shuts down before any other setup. On a normal start it checks two fonts on a
 * background thread and installs missing ones from the Resources folder. It routes unhandled
 * exceptions from the AppDomain and the dispatcher to SendExceptionEmail, which writes them to the
 * error log and shuts the application down. It then runs the bootstrapper on the dispatcher, with
 * an HTTP-timeout hook that calls ServiceOperation.RestartApache, and initialises GlobalConfig
 * afterwards.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using BackStageProcess.BackStageService;
using LorveZo.Service.Core.Helpers;
using LorveZo.Tool;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;

namespace LorveZo.WpfClient.Booter.Shell
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App
    {
        /// <summary>
        /// Writes an entry into the "fonts" section of the Windows profile, so a copied font stays
        /// registered after this session ends.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool WriteProfileString(string lpszSection, string lpszKeyName, string lpszString);
        /// <summary>
        /// Adds a font file to the GDI font table for the current session only.
        /// </summary>
        [DllImport("gdi32")]
        private static extern bool AddFontResource(string lpFileName);

        /// <summary>
        /// 启动程序
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            // The folder is looked up under the working directory, not the executable folder, so
            // the check depends on how the process was launched.
            var path = Path.Combine(Environment.CurrentDirectory, "MiroVelServiceTemp");
            if (!Directory.Exists(path))
            {
                // Shutdown only requests the exit, so the return below is what keeps the font
                // check, handlers and bootstrapper from running.
                Current.Shutdown();//关闭程序
                return;
            }
            // Runs on a background thread so that enumerating installed fonts does not delay
            // startup.
            CheckFont();

            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            Current.DispatcherUnhandledException += App_DispatcherUnhandledException;
            // Both dispatcher handlers run for each UI-thread exception, so each one is logged
            // twice under different marks.
            Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
            // With explicit shutdown, closing windows does not end the process; only a Shutdown
            // call, such as the one in SendExceptionEmail, does.
            Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            // Invoke from the UI thread runs the delegate inline, so the bootstrapper has finished
            // before GlobalConfig.Init is called.
            Current.Dispatcher.Invoke(new Action(() =>
            {
                HttpBaseHelper.Instance.LoadAsyncOperation();
                HttpBaseHelper.Instance.EvtTimeout += () =>
                {
                    ServiceOperation.Instance.RestartApache();
                };
                var bootstrapper = new Bootstrapper();
                bootstrapper.Run();
            }));
            GlobalConfig.Instance.Init();
            base.OnStartup(e);
            System.Windows.Forms.Application.EnableVisualStyles();
        }

        private void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            SendExceptionEmail(e.Exception, "Threading Exception");
        }

        void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                // When ExceptionObject is not an Exception, ex is null; SendExceptionEmail then
                // fails internally, logs only its fallback line and does not shut down.
                var ex = e.ExceptionObject as Exception;
                SendExceptionEmail(ex, "CurrentDomain_UnhandledException");
            }
            catch (Exception excep)
            {
                SendExceptionEmail(excep, "CurrentDomain_UnhandledException-excep");
            }
        }

        void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            SendExceptionEmail(e.Exception, "App_DispatcherUnhandledException");
            // Marking the exception handled stops WPF's default crash, but SendExceptionEmail has
            // already requested Shutdown(0) if its logging succeeded.
            e.Handled = true;
        }

        /// <summary>
        /// Builds one text block of exception fields separated by "&lt;/br&gt;", appends the mark,
        /// writes it through SysLogsManager.AddError and exits with code 0. If any step throws, for
        /// example when TargetSite is null, the catch logs a short fallback message and the
        /// application keeps running.
        /// </summary>
        void SendExceptionEmail(Exception ex, string mark)
        {
            try
            {
                var sb = new StringBuilder();
                sb.AppendFormat("Message:{0}</br>", ex.Message);
                sb.AppendFormat("InnerException：{0}</br>", ex.InnerException == null ? "无" : ex.InnerException.Message);
                sb.AppendFormat("Source:{0}</br>", ex.Source);
                sb.AppendFormat("StackTrace:{0}</br>", ex.StackTrace);
                sb.AppendFormat("方法名:{0}</br>", ex.TargetSite);
                sb.AppendFormat("类名:{0}</br>", ex.TargetSite.DeclaringType);
                sb.AppendFormat("成员名:{0}</br>", ex.TargetSite.MemberType);
                sb.AppendFormat("HelpLink:{0}</br>", ex.HelpLink);
                sb.AppendLine(mark);
                SysLogsManager.Instance.AddError(sb.ToString(), "");
                Shutdown(0);//退出应用程序
            }
            catch (Exception e)
            {
                SysLogsManager.Instance.AddError(string.Format("{0}{1}{2}", "发送邮件抛出异常", Environment.NewLine, e.Message), "");
            }
        }

        /// <summary>
        /// 检查字体
        /// </summary>
        private void CheckFont()
        {
            // A background thread does not keep the process alive, so an exit during the font
            // check simply abandons it.
            System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ThreadStart(checkFontFunc));
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>
        /// 检查需要的字体,如没有加载
        /// </summary>
        private void checkFontFunc()
        {
            bool bHei = false;
            bool bArial = false;

            // Stops scanning as soon as both fonts have been seen; otherwise it scans every
            // installed family and installs whichever font is still missing.
            foreach (FontFamily ff in FontFamily.Families)
            {//这种方式稍慢，不过也没有太慢，这里检查会让启动慢很多
                // The Chinese family name must match exactly, while "arial" is compared
                // case-insensitively.
                if (ff.Name == "黑体")
                {//simhei.ttf => 楷体:simkai.ttf		
                    bHei = true;
                }
                else if (ff.Name.ToLower() == "arial")
                {//arial.ttf
                    bArial = true;
                }

                if (bHei && bArial)
                {
                    SysLogsManager.Instance.AddLogs("字体黑体、Arial均已安装.");
                    return;
                }
            }

            if (!bHei)
            {
                installFont("simhei.ttf", "SIMHEI");
            }

            if (!bArial)
            {
                installFont("arial.ttf", "arial");
            }
        }

        private void installFont(string fontFileName, string fontName)
        {
            // The Windows fonts folder is taken from the windir environment variable.
            var fontFolderName = Environment.GetEnvironmentVariable("windir") + @"\fonts\";
            try
            {
                var fontOutPath = fontFolderName + @"\" + fontFileName;
                // A file already present in the fonts folder is neither copied nor registered,
                // even if it is not registered.
                if (File.Exists(fontOutPath) == false)
                {
                    // The source is Resources under the current directory; if it is missing,
                    // File.Copy throws and the catch below logs the error.
                    File.Copy(Environment.CurrentDirectory + @"\Resources\" + fontFileName, fontOutPath);
                    AddFontResource(fontOutPath);
                    // The logged success reflects only the profile write; the AddFontResource
                    // result is ignored.
                    bool bOK = WriteProfileString("fonts", fontName + "(TrueType)", fontFileName);
                    SysLogsManager.Instance.AddLogs(string.Format("字体{0}安装{1}", fontFileName, bOK ? "成功" : "失败"));
                }
            }
            catch (Exception ex)
            {
                // Failures such as denied write access to the fonts folder are logged and not
                // rethrown, so startup continues without the font.
                SysLogsManager.Instance.AddLogs(string.Format("字体{0}安装异常: {1}", fontFileName, ex.Message));
            }
        }

    }
}
