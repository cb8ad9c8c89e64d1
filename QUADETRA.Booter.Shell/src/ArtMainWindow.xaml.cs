/*
 * Hosts the main shell window as a shared MEF export whose imported view model becomes its
 * DataContext. On Loaded it queues device setup on the dispatcher: it stores the window handle,
 * hooks WndProc, creates the DCB command object and opens the phone device. In parallel, a pool
 * task checks key DLLs, reads the current version, starts speech and corrects the system clock.
 * WndProc forwards DCB and phone messages to their handlers, closing the window releases both
 * devices, and any state change forces the window back to maximized and publishes a focus event.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using BackStageProcess.BackStageService;
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json.Linq;
using SenDetector;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.SysInfoTool;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Booter.Shell.DCB;
using LorveZo.WpfClient.Booter.Shell.Phone;
using LorveZo.WpfClient.Booter.Shell.ViewModel;
using LorveZo.WpfClient.Transport.ClientService;
using MiviDor.DCB;
using MiviDor.Phone;
using MiviDor.Speech;

namespace LorveZo.WpfClient.Booter.Shell
{
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class ArtMainWindow
    {
        /// <summary>
        /// 视图模型对象实例
        /// </summary>
        [Import]
        public ArtMainWindowViewModel DataSource
        {
            // There is only a setter; MEF assigns the view model here and it becomes the binding
            // source.
            set { DataContext = value; }
        }

        /// <summary>
        /// Stays null until MEF composes the window; the phone commands and the maximize handler
        /// both depend on it.
        /// </summary>
        [Import]
        private IEventAggregator EventAggregator { get; set; }

        public ArtMainWindow()
        {
            InitializeComponent();
            Loaded += ArtMainView_Loaded;
        }

        #region 加载事件

        private void ArtMainView_Loaded(object sender, RoutedEventArgs e)
        {
            // BeginInvoke defers this work until after Loaded returns. WndProc is hooked before
            // the devices are opened, so it is in place when they start using the handle.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {
                var mainHandle = new WindowInteropHelper(this).Handle;
                SystemValue.MainHandle = mainHandle;
                InitWindowHandle(mainHandle);
                OpenDCB();
                InitPhone(mainHandle);
            }));

            // Runs on a pool thread, so none of these calls may touch UI elements directly.
            Task.Factory.StartNew(() =>
            {
                CheckKeyFiles();
                SysUpgrade.GetCurrentVersion();
                InitSpeech();
                CorretSystemTime();
            });

            var hwnd = new WindowInteropHelper(this).Handle;
            YNWmTouchDevice.MessageTouchDevice.RegisterTouchWindow(hwnd);
            // The first run loads InitAppWindow into ArtMainRegion, and later runs load
            // AppSplashWindow.
            RegionManage.LoadRegionView(YnSoftwareRegistryManager.Instance.IsFirstRuning() ? "InitAppWindow" : "AppSplashWindow", "ArtMainRegion");
        }

        //初始化语音
        private void InitSpeech()
        {
            SpeechHandle.Init();
            // The greeting runs on the pool task, after Init, and uses the product name from
            // SystemConfig.
            SpeechHandle.Speek("欢迎使用," + SystemConfig.CurrentConfig.ProductName);
        }

        private static void CheckKeyFiles()
        {
            //某些杀毒软件中毒而被清理掉客户端库文件进行检查,提示文件丢失
            string[] checkFileList = { "SocketCommon.dll", "ynXMPP.dll", "Newtonsoft.Json.dll" };
            // Missing names are joined with two spaces; for example, if ynXMPP.dll and
            // Newtonsoft.Json.dll are absent, errorMsg is "ynXMPP.dll  Newtonsoft.Json.dll  ".
            var errorMsg = string.Empty;
            foreach (var fileName in checkFileList)
            {
                var filePath = string.Format(@"{0}\{1}", Environment.CurrentDirectory, fileName);
                if (System.IO.File.Exists(filePath)) continue;
                errorMsg += fileName + "  ";
            }
            if (!string.IsNullOrEmpty(errorMsg))
            {
                // This runs on the pool thread, so CurrentDispatcher is that thread's own
                // dispatcher and Invoke shows the message inline there, not on the UI thread.
                System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                {
                    var message = string.Format("系统缺少文件({0}){1}请重新安装或者联系售后处理，{1}为防止被杀毒软件误杀，{1}建议把安装目录({2})加入白名单中", errorMsg, Environment.NewLine,
                        Environment.CurrentDirectory);
                    HttpBaseHelper.Instance.ShowMessage(message, "错误提示");
                }));
            }
        }

        private void InitPhone(IntPtr mainHandle)
        {
            try
            {
                var resPhone = PhoneHandler.OpenPhoneDev(mainHandle);
                // When the device fails to open, nothing is logged and PhoneCommands stays unset,
                // so phone messages have no command object.
                if (!resPhone) return;
                SysLogsManager.Instance.AddLogs("InitPhone:初始化来电宝成功！");
                PhoneMsgHandler.Instance.PhoneCommands = new PhoneCommands { EventAggregator = EventAggregator };
            }
            catch (Exception ex)
            {
                // Only exceptions from opening the device reach the user; a false return is
                // silent.
                MessageBox.Show("来电宝初始化失败：" + ex.Message);
            }
        }

        private void OpenDCB()
        {
            try
            {
                // Any failure while creating the DCB command object is swallowed and leaves
                // DcbCommand unset.
                DCBHandler.Instance.DcbCommand = new DCBCommads();
            }
            catch (Exception)
            {
            }
        }

        private void InitWindowHandle(IntPtr mainHandle)
        {
            var hwndSource = HwndSource.FromHwnd(mainHandle);
            if (hwndSource != null)
            {
                hwndSource.AddHook(WndProc);
            }
        }

        /// <summary>
        /// Never sets handled and always returns zero, so every message still reaches WPF's normal
        /// processing. The two checks are independent, so a message matching both is passed to both
        /// handlers.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            //相应设备消息
            const int dcbMessage = 0x0500;
            // DCB messages are forwarded only when DCBAutoStart is enabled in the hardware port
            // config.
            if (msg == dcbMessage && ConfigManager.Instance.Config.HardwarePort.DCBAutoStart)
            {
                DCBHandler.Instance.MessageEntry(msg, lParam);
            }
            if (msg == PhoneMsgHandler.Instance.MsgHandle)
            {
                PhoneMsgHandler.Instance.msgHandler(msg, lParam);
            }
            return IntPtr.Zero;
        }

        #endregion

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Both devices are released on every close; the probe is stopped only on the main
            // host.
            DCBHandler.Instance.CloseWX();
            PhoneMsgHandler.Instance.ClosePhoneDev();
            if (SystemValue.IsMainHost)
            {
                //关闭处理
                Detector.StopProbe();
            }
        }

        #region 判断窗体最大化后，通知Web获取焦点

        private void Window_StateChanged(object sender, EventArgs e)
        {
            // Restoring to Normal immediately re-maximizes, which raises this handler again and
            // takes the Maximized branch; a minimized window is left minimized.
            if (WindowState == WindowState.Normal)
                WindowState = WindowState.Maximized;
            if (WindowState == WindowState.Maximized)
            {
                SysLogsManager.Instance.AddLogs("Start Maximized..");
                SpeechHandle.RecvResume();
                // The task only posts the publish back to the dispatcher, so "End Maximized.." can
                // be logged before the focus event is actually published.
                Task.Factory.StartNew(() =>
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        EventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("WBGetFocusEvent"));
                    }));
                    SysLogsManager.Instance.AddLogs("End Maximized..");
                });
            }
        }

        #endregion

        #region 校正系统时间

        private static void CorretSystemTime()
        {
            // The callback does nothing unless CheckJsonResult accepts the response; it reads
            // data.timestamp from the JSON.
            HttpBaseHelper.Instance.GetRequestJObjectAsync("http://api.updates.example/rest/ApiCMembers/time", "",
                ret =>
                {
                    string errMsg;
                    if (!SingleJsonConvertHelper.Instance.CheckJsonResult(ret, out errMsg)) return;
                    var dateTime = GetTime(ret["data"]["timestamp"].ToString());
                    // Drifts under 10 minutes are ignored; for example, a server time of 10:05
                    // against a local 10:00 is kept, and 10:15 resets the clock.
                    if (Math.Abs((dateTime - DateTime.Now).TotalMinutes) < 10) return;
                    SetSystemDateTime.SetLocalTime(dateTime);
                });
        }

        /// <summary>
        /// Treats the timestamp as whole seconds since 1970 and adds them to the epoch converted to
        /// local time.
        /// </summary>
        private static DateTime GetTime(string timeStamp)
        {
            var dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));//当地时区
            // Appending seven zeros multiplies seconds by 10^7 to get 100-nanosecond ticks, so "1"
            // becomes 10000000 ticks, or one second. A non-integer string makes long.Parse throw.
            var toNow = new TimeSpan(long.Parse(timeStamp + "0000000"));
            return dtStart.Add(toNow);
        }

        #endregion
    }
}
