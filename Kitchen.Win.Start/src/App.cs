/*
 * Starts the application, refuses to run a second copy, and turns unhandled exceptions into crash
 * reports. Both exception handlers build a text report from the exception's message, stack trace
 * and source, then pass it to OpenErrorWin. OpenErrorWin puts the deviceInfo line at the front of
 * the report and appends it to a daily log file. It then writes a JSON error record for
 * ErrorFeedback.exe, starts that program and ends the process. deviceInfo stays empty until
 * GetMerchantInfo finds a user, so reports raised before a host is chosen carry no device line.
 */
using System;
using System.Windows;
using System.Diagnostics;
using System.Windows.Controls;
using System.IO;
using System.Text;
using lannotor.BLL;
using lannotor.MySQLDAL;

namespace Kitchen.Win.Start
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Shared static text; OpenErrorWin puts it in front of each report only when it is
        /// non-empty.
        /// </summary>
        public static string deviceInfo = string.Empty;

        public App()
        {
            // Subscribing on the AppDomain covers exceptions from any thread, including the
            // background threads started by MainWindow.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            Process curr = Process.GetCurrentProcess();    //获得当前进程
            // The match is by process name only, so any other process with the same name counts as
            // a running copy.
            foreach (Process p1 in Process.GetProcessesByName(curr.ProcessName)) //获得进程名为curr.ProcessName的Process数组
            {
                if (p1.Id != curr.Id)                   //根据进程ID排除当前进程
                {
                    MessageBox.Show("传菜系统或出品系统正在运行,请稍后！");             //提示程序已在运行！
                    // Returning here skips base.OnStartup, so Startup event handlers never run for
                    // the duplicate instance.
                    Application.Current.Shutdown();              //当前进程已在运行，就关闭进程。
                    return;
                }
            }
            base.OnStartup(e);
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                StringBuilder _builder = new StringBuilder();
                Exception ex = e.ExceptionObject as Exception;
                _builder.AppendFormat("异常消息：{0}\r\n", ex.Message);
                _builder.AppendFormat("堆栈信息：{0}\r\n", ex.StackTrace);
                _builder.AppendFormat("Source:{0}\r\n", ex.Source);
                OpenErrorWin(_builder);
            }
            catch (Exception ex1)
            {
                // This fallback runs if building or sending the first report throws. It records
                // the original exception's message and stack together with those of the secondary
                // exception.
                StringBuilder _builder = new StringBuilder();
                _builder.AppendFormat("错误前消息：{0}\r\n", (e.ExceptionObject as Exception).Message);
                _builder.AppendFormat("错误前堆栈：{0}\r\n", (e.ExceptionObject as Exception).StackTrace);
                _builder.AppendFormat("异常消息：{0}\r\n", ex1.Message);
                _builder.AppendFormat("异常消息：{0}\r\n", ex1.Message);
                _builder.AppendFormat("堆栈信息：{0}\r\n", ex1.StackTrace);
                OpenErrorWin(_builder);
            }
        }

        private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            try
            {
                StringBuilder _builder = new StringBuilder();
                _builder.AppendFormat("异常消息：{0}\r\n", e.Exception.Message);
                // The inner exception's message is added only when one exists.
                if (e.Exception.InnerException != null)
                {
                    _builder.AppendFormat("导致错误：{0}\r\n", e.Exception.InnerException.Message);
                }
                _builder.AppendFormat("堆栈信息：{0}\r\n", e.Exception.StackTrace);
                _builder.AppendFormat("Source:{0}\r\n", e.Exception.Source);
                // Marking the exception handled stops WPF's default crash handling. The process
                // still ends through OpenErrorWin's Environment.Exit.
                e.Handled = true;
                OpenErrorWin(_builder);
            }
            catch (Exception ex1)
            {
                StringBuilder _builder = new StringBuilder();
                _builder.AppendFormat("错误前消息：{0}\r\n", e.Exception.Message);
                _builder.AppendFormat("错误前堆栈：{0}\r\n", e.Exception.StackTrace);
                _builder.AppendFormat("异常消息：{0}\r\n", ex1.Message);
                _builder.AppendFormat("堆栈信息：{0}\r\n", ex1.StackTrace);
                OpenErrorWin(_builder);
            }
        }

        private void Application_SessionEnding(object sender, SessionEndingCancelEventArgs e)
        {
            // Ends the process at once with code 0 when the Windows session ends.
            Environment.Exit(0);
        }

        private void SetLog(string errorString)
        {
            // The relative "Log" folder resolves against the current working directory.
            if (!Directory.Exists("Log"))
            {
                Directory.CreateDirectory("Log");

            }
            DateTime date = System.DateTime.Now;
            // Month and day are not zero-padded, so the 7th of March gives a name of the year
            // followed by "37.log".
            string fileName = string.Format("Log\\{0}{1}{2}.log", date.Year, date.Month, date.Day);
            // Each entry is framed by a dashed header with a timestamp and a dashed footer.
            File.AppendAllText(fileName, string.Format("\r\n----------------------{0}--------------------------\r\n", date.ToString("yyyy-MM-dd HH:mm:ss")));
            File.AppendAllText(fileName, errorString);
            File.AppendAllText(fileName, "-----------------------------------------------------------------------------\r\n\r\n");
        }

        private void OpenErrorWin(StringBuilder _stringBuilder)
        {
            if (!string.IsNullOrEmpty(deviceInfo))
            {
                _stringBuilder.Insert(0, deviceInfo);
            }
            // The log is written before the JSON step, so the text is on disk even if
            // serialization or the feedback launch fails.
            SetLog(_stringBuilder.ToString());
            string json = Win.UIHande.PublicHande.JsonSerialize(new ErrorJson.JsonMode()
            {
                AppFile = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + ".exe",
                AppName = "传菜系统",
                ErrorTitle = "传菜系统错误",
                ErrorInfo = _stringBuilder.ToString(),
                SecretKey = "YOUR_SECRET_KEY",
                EmailName = "C# 传菜系统"
            });
            ErrorJson.JsonHande.WriteFile(json);
            // The process exits right after starting the feedback program, so control never
            // returns to the handler that called this method.
            Process.Start("ErrorFeedback.exe", "Open");
            Environment.Exit(0);
        }

        /// <summary>
        /// Assigns the static Helper.ConnString, pointing every later user of that helper at the
        /// "members" database on port 6307 of the given host. It then reads a user and formats the
        /// merchant name, device id, domain and user id into deviceInfo. If no user is returned,
        /// deviceInfo keeps its previous value.
        /// </summary>
        public static void GetMerchantInfo(string ip)
        {
            StringBuilder conn = new StringBuilder();
            conn.AppendFormat("server={0};port=6307;user id=YOUR_DB_USER;password=YOUR_DB_PASSWORD; database=members;charset=utf8", ip);
            Helper.ConnString = conn.ToString();
            lannotor.BLL.users bll = new lannotor.BLL.users();

            lannotor.Model.UserInfo user = bll.GetUserByGuid("");
            if (user != null)
            {
                deviceInfo = string.Format("商户名：{0}, 设备号：{1}, 域名：{2}, UserId：{3}\n", user.Cmerchant_name, user.Device_sid, user.Domain, user.User_id);

            }
        }

        public static void TestSendMail()
        {
            // Throws every time, which sends control through the unhandled-exception path and
            // produces a full crash report.
            throw new Exception("传菜测试邮件发送");
        }

    }
}
