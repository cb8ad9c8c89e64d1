/*
 * Boots the shell's main window: it loads configuration, works out whether this machine is the
 * main host, checks the install path and free disk space, and then routes named aggregator
 * messages to views in one shared region. The constructor starts the config work on a background
 * thread. On the calling thread it checks disk space, registers every message subscription and
 * builds the invoice print view model. Most handlers set SystemValue.CurrentView before they swap
 * the region content, and SetShortcutKeyEvent later reads that value to decide which screen gets a
 * key press. Writes to SystemValue and ConfigManager are shared with the rest of the client.
 */
using System;
using System.ComponentModel.Composition;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.ViewTool;
using LorveZo.Tool.Config;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Business;
using System.IO;
using System.Reactive.Linq;

namespace LorveZo.WpfClient.Booter.Shell.ViewModel
{
    /// <summary>
    /// MEF creates one shared instance per container, so every import of this view model gets the
    /// same subscriptions and the same invoice window model.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ArtMainWindowViewModel : ScViewModelBase
    {
        #region 构造函数

        /// <summary>
        /// Set once in the constructor; each subscription and each shortcut publish goes through
        /// this single aggregator.
        /// </summary>
        private readonly IEventAggregator _eventAggregator = null;

        #region ICommand

        /// <summary>
        /// Bound to key gestures in the view; the command parameter is the key name that
        /// SetShortcutKeyEvent compares as text.
        /// </summary>
        public ICommand ShortcutKeyCommand { get; private set; }

        #endregion

        [ImportingConstructor]
        public ArtMainWindowViewModel(IEventAggregator eventAggregator)
        {
            // Stays on until the ShowLoginView or FirstLoadMainView handler turns it off.
            base.IsShowWaiting = true;
            this._eventAggregator = eventAggregator;
            #region 配置文件处理及设置机器类型
            // Runs on a background thread, in order: settings and config are loaded before
            // SetMachineType reads Config.Server.Address. CheckExecutePath therefore has to
            // marshal its message box through the Dispatcher.
            Observable.Start(() =>
            {
                new BackStageProcess.BackStageService.SystemConfig().ReadSettings();
                ConfigManager.Instance.LoadConfig();
                SetMachineType();
                CheckExecutePath();
                GetPhpVersionNum();
            });
            #endregion

            // Runs on the constructing thread, so it can overlap the background config work above.
            CheckDiskSpace();
            //注册系统事件
            InitEventAggregator();
            ShortcutKeyCommand = new RelayCommand(SetShortcutKeyEvent);
            //打印发票试图
            this.PrintInvoiceViewModel = new global::WpfClient.Modules.CommonWindow.ViewModel.PrintInvoiceViewModel(this._eventAggregator)
            {
                WindowUri = new Uri("QUADETRA.CommonWindow;component/View/PrintInvoiceWin.xaml", UriKind.RelativeOrAbsolute)
            };
        }

        /// <summary>
        /// Checks the system drive first, then the drive of the current directory only if it is a
        /// different drive. If either value is under 100, in whatever unit GetHardDiskSpace
        /// returns, it shows a message, logs it and shuts the application down.
        /// </summary>
        private void CheckDiskSpace()
        {
            SysLogsManager.Instance.AddLogs("------Start检测系统磁盘空间大小");
            string systemDisk = StartProgram.GetSystemDrive();
            long Space = 0;
            // {0} appears twice, so string.Format puts the drive name into both places in the
            // message.
            string msg = "{0}\\盘剩余空间不足，请清理{0}\\盘留出足够空间后重试。";
            if (!string.IsNullOrEmpty(systemDisk))
            {
                Space = StartProgram.GetHardDiskSpace(systemDisk);
                if (Space < 100)
                {
                    msg = string.Format(msg, systemDisk);
                    MessageBoxResult boxResult = new MessageBoxService().Show(msg, "提示", MessageBoxButton.OK);
                    SysLogsManager.Instance.AddLogs(string.Format("------End检测系统磁盘空间大小:{0}", msg));
                    App.Current.Shutdown();
                    return;
                }
            }
            string commonDisk = StartProgram.GetCurrentCurrentDirectoryDrive();
            // Skipped when the working directory is on the system drive, so a single drive is
            // never checked twice.
            if (!string.IsNullOrEmpty(commonDisk) && commonDisk != systemDisk)
            {
                Space = StartProgram.GetHardDiskSpace(commonDisk);
                if (Space < 100)
                {
                    msg = string.Format(msg, commonDisk);
                    MessageBoxResult boxResult = new MessageBoxService().Show(msg, "提示", MessageBoxButton.OK);
                    SysLogsManager.Instance.AddLogs(string.Format("------End检测系统磁盘空间大小:{0}", msg));
                    App.Current.Shutdown();
                    return;
                }
            }
            SysLogsManager.Instance.AddLogs("------End检测系统磁盘空间大小");
        }

        /// <summary>
        /// 设置机器类型
        /// </summary>
        private void SetMachineType()
        {
            // A non-empty ip.dat in Resources overrides the configured server address. The
            // configured value is lowercased, but the file value is used as read.
            string strIPPath = Path.Combine(Environment.CurrentDirectory, "Resources", "ip.dat");
            string ipAddress = FileHelper.ReadDatFile(strIPPath);
            string confIPAddress = ConfigManager.Instance.Config.Server.Address;
            if (!string.IsNullOrEmpty(confIPAddress))
            {
                confIPAddress = confIPAddress.ToLower();
            }
            ipAddress = string.IsNullOrEmpty(ipAddress) ? confIPAddress : ipAddress;
            // Only the exact lowercase "localhost" marks this machine as main host; for example,
            // ip.dat containing "LocalHost" would leave IsMainHost false.
            SystemValue.IsMainHost = ipAddress.Equals("localhost");
            SysLogsManager.Instance.AddLogs(string.Format("START Load URL,Ip Address:{0}...", ipAddress));
            // Builds service URLs from the resolved address and port 6380 before the address is
            // written back into config.
            LorveZo.DataTransportObject.UrlPath.UrlPathInfo.Instance.LoadUrl(ipAddress, 6380);
            SysLogsManager.Instance.AddLogs("END Load URL...");
            // Writing the resolved address back means later readers, such as the login handler's
            // socket check, use the ip.dat value when one exists.
            ConfigManager.Instance.Config.Server.Address = ipAddress;

            MiviDor.Client.ReceiveProbe.OpenMonitor();
        }

        #region 快捷键

        /// <summary>
        /// "f9" is tested before the current view, so it opens the cash drawer on any screen. Other
        /// keys are forwarded only on the hall order, snack and takeaway screens, each under its
        /// own message name; on any other screen they are ignored.
        /// </summary>
        private void SetShortcutKeyEvent(object key)
        {
            if (key.ToString() == "f9")
            {
                MiviDor.Printer.MoneyBox.OpenMoneyBoxByUsb(ConfigManager.Instance.Config.PrinterName);
            }
            else if (SystemValue.CurrentView == CurrentView.HallOrderView)
            {
                this._eventAggregator.GetEvent<WpfClientMessageEvent>()
                .Publish(new WpfClientMessageEventArg("HallOrderShortcutKeyEvent") { MessageData = key });
            }
            else if (SystemValue.CurrentView == CurrentView.SnackMainView)
            {
                this._eventAggregator.GetEvent<WpfClientMessageEvent>()
                .Publish(new WpfClientMessageEventArg("SnackShortcutKeyEvent") { MessageData = key });
            }
            else if (SystemValue.CurrentView == CurrentView.TakeawayView)
            {
                this._eventAggregator.GetEvent<WpfClientMessageEvent>()
                   .Publish(new WpfClientMessageEventArg("TakeawayShortcutKeyEvent")
                   {
                       MessageData = key
                   });
            }
        }

        #endregion

        private void InitEventAggregator()
        {
            #region 加载登录视图
            // Puts CheckOutView into the region, removes the splash and main views, hides the
            // waiting indicator and then shows LoginWindow. Database setup then continues on a
            // background thread.
            this._eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
                       "ShowLoginView",
                       (s) =>
                       {
                           SystemValue.CurrentView = CurrentView.LoginView;
                           RegionManage.InitRegionView("CheckOutView", "ArtMainRegion");
                           RegionManage.RemoveRegionView("AppSplashWindow", "ArtMainRegion");
                           RegionManage.RemoveRegionView("ArtMainView", "ArtMainRegion");
                           base.IsShowWaiting = false;
                           LoadRegionView("LoginWindow");


                           Observable.Start(() =>
                           {
                               try
                               {
                                   // The database is initialised only if a socket to the server
                                   // address on port 6307 connects within 10 * 1000 = 10000 units
                                   // of the helper's timeout.
                                   if (MySqlHelper.IsConnectionWithSocket(ConfigManager.Instance.Config.Server.Address, 6307, 10 * 1000))
                                   {
                                       UserManager.Instance.InitEFDB(false); //初始化本地数据库
                                   }
                               }
                               catch (Exception ex)
                               {
                                   // Only non-main hosts see the failure message, and it goes
                                   // through the Dispatcher because this code runs off the UI
                                   // thread.
                                   if (!SystemValue.IsMainHost)
                                   {
                                       base.Dispatcher.BeginInvoke(new Action(() =>
                                      {
                                          Transport.ClientService.HttpBaseHelper.Instance.ShowMessage("数据库连接失败，请确认主机是否启动！", "");
                                      }));
                                   }
                               }
                               // Runs after the try/catch, so logs are cleared whether or not the
                               // database step succeeded; queues are cleared only for hall users.
                               ArtmainService.ClearLogs();
                               if (SystemValue.IsHallUser)
                               {
                                   ArtmainService.ClearQueues();
                               }
                           });
                       }, true);
            #endregion

            this._eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
                     "FirstLoadMainView",
                     (s) =>
                     {
                         base.IsShowWaiting = false;
                         // Snack users get SnackMainView as the current view and everyone else
                         // gets HallMainView, but both load the same ArtMainView.
                         SystemValue.CurrentView = SystemValue.IsSnackUser ? CurrentView.SnackMainView : CurrentView.HallMainView;
                         LoadRegionView("ArtMainView");
                         // LoadMainViewEvent is published from a background thread after
                         // ArtMainView has been requested in the region.
                         Observable.Start(() =>
                         {
                             _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(
                                 new WpfClientMessageEventArg("LoadMainViewEvent"));
                         });
                     }, true);

            // Unlike FirstLoadMainView, this neither clears the waiting flag nor publishes
            // LoadMainViewEvent.
            this._eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
                    "ShowMainView",
                    (s) =>
                    {
                        SystemValue.CurrentView = SystemValue.IsSnackUser
                       ? CurrentView.SnackMainView : CurrentView.HallMainView;

                        LoadRegionView("ArtMainView");
                    }, true);

            this._eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
                    "ShowFullScreenCheckOutView",
                    (a) =>
                    {
                        SystemValue.CurrentView = CurrentView.CheckoutView;
                        LoadRegionView("CheckOutView");
                    }, true);


            this._eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
                    "ShowSettingsView",
                    (a) =>
                    {
                        SystemValue.CurrentView = CurrentView.SettingView;
                        LoadRegionView("SettingMainUC");
                    }, true);


            this._eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
                  "ShowPrintMgtView",
                  (a) =>
                  {
                      SystemValue.CurrentView = CurrentView.PrintMgtView;

                      LoadRegionView("PrintMgtUC");
                  }, true);

            this._eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
                    "ShowRefundCheckOutView",
                    (a) =>
                    {
                        // Refund shares the CheckoutView state with full-screen checkout, so
                        // shortcut routing treats them the same.
                        SystemValue.CurrentView = CurrentView.CheckoutView;
                        LoadRegionView("RefundView");

                    }, true);

            this._eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
                   "ShowHallCheckOutSuccessedView",
                   (a) =>
                   {
                       // The view name comes from the message itself. For a CurentView of "X",
                       // view X is loaded and "SendXMessages" is then published, carrying the
                       // original argument in Args.
                       SystemValue.CurrentView = CurrentView.CheckoutSuccess;
                       this.LoadRegionView(a.MessageData.CurentView);
                       WpfClientMessageEventArg sendArg = new WpfClientMessageEventArg("Send" + a.MessageData.CurentView + "Messages");
                       sendArg.MessageData.Args = a;
                       this._eventAggregator.GetEvent<WpfClientMessageEvent>()
                       .Publish(sendArg);
                   }, true);



            this._eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
                   "ShowPrintInvoice",
                   (a) =>
                   {

                       // Uses the invoice view model created in the constructor, read when the
                       // message arrives, and passes the order id, real price and sn taken from
                       // the message data.
                       this.PrintInvoiceViewModel.ShowWindow(a.MessageData.orderId, a.MessageData.realPrice, a.MessageData.sn);
                   }, true);

            this._eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
                  "ShowSnackCheckOutSuccessedView",
                  (a) =>
                  {
                      SystemValue.CurrentView = CurrentView.CheckoutSuccess;
                      this.LoadRegionView(a.MessageData.CurentView);
                      WpfClientMessageEventArg sendArg = new WpfClientMessageEventArg("Send" + a.MessageData.CurentView + "Messages");
                      sendArg.MessageData.Args = a;

                      this._eventAggregator.GetEvent<WpfClientMessageEvent>()
                       .Publish(sendArg);
                  }, true);


            #region 通知条显示

            // Loads HallOrderView and then forwards the whole incoming argument as Args of
            // "SendOrderViewMessages" to the view just loaded.
            this._eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
                     "ShowOrderViewMessage",
                     (a) =>
                     {
                         SystemValue.CurrentView = CurrentView.HallOrderView;
                         LoadRegionView("HallOrderView");

                         WpfClientMessageEventArg orderArg = new WpfClientMessageEventArg("SendOrderViewMessages");
                         orderArg.MessageData.Args = a;
                         this._eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(orderArg);
                     }, true);
            #endregion

            #region 启动界面
            // Swaps the init window for the splash window in the main region; ShowLoginView later
            // removes the splash.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
                "ShowAppSplashViewMessage",
                (a) =>
                {
                    RegionManage.LoadRegionView("AppSplashWindow", "ArtMainRegion");
                    RegionManage.RemoveRegionView("InitAppWindow", "ArtMainRegion");
                }, true);
            #endregion
        }

        /// <summary>
        /// 判断路径是否包含中文
        /// </summary>
        private void CheckExecutePath()
        {
            // The character class covers the CJK Unified Ideographs range U+4E00 to U+9FA5, so one
            // Chinese character anywhere in the working directory is enough to match.
            bool isExecutePath = System.Text.RegularExpressions.Regex.IsMatch(Environment.CurrentDirectory, @"[\u4e00-\u9fa5]+");
            if (!isExecutePath) return;
            base.Dispatcher.BeginInvoke(new Action(() =>
            {
                var boxResult = new MessageBoxService().Show("安装路径不能包含中文，请重新安装系统。 ", "提示", MessageBoxButton.OK);
                // Shutdown happens only when the box returns OK. The box and shutdown are
                // marshalled to the UI thread from the background thread started in the constructor.
                if (boxResult == MessageBoxResult.OK)
                {
                    App.Current.Shutdown();
                }
            }));
        }

        private void GetPhpVersionNum()
        {
            // Read relative to the current directory; an empty or missing result leaves any
            // earlier SystemValue.PhpVersion unchanged.
            string txtPath = string.Format("{0}\\MiroVelServiceTemp\\csharpphp\\webapp\\webroot\\php_version.txt", Environment.CurrentDirectory);
            string phpVersion = FileHelper.ReadFile(txtPath);
            if (!string.IsNullOrEmpty(phpVersion))
            {
                SystemValue.PhpVersion = phpVersion;
            }
        }

        #endregion

        #region 加载界面
        /// <summary>
        /// Every view name resolves into the single "ArtMainRegion", so loading one view here is
        /// how each handler switches screens.
        /// </summary>
        private void LoadRegionView(string viewName)
        {
            RegionManage.LoadRegionView(viewName, "ArtMainRegion");
        }

        /// <summary>
        /// Created in the constructor with a fixed WindowUri into the common window assembly, and
        /// used only by the ShowPrintInvoice handler.
        /// </summary>
        public global::WpfClient.Modules.CommonWindow.ViewModel.PrintInvoiceViewModel PrintInvoiceViewModel { set; get; }

        #endregion
    }
}
