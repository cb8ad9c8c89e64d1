/*
 * Runs the login screen, offering both password login and QR-code login through a phone app.
 * Construction shows the host or secondary mode label and checks in the background whether the
 * server port answers. A queued UI step then fills in the last user for this device and starts the
 * QR flow. The QR flow sends an "init" request, draws the QR image, polls the status every 1.5 s
 * and also runs a 5-minute timer. Both timers end up in one handler that reads the shared
 * _authResultModel. Password login runs BeginLogin off the UI thread, stores the session in
 * SystemValue and publishes an event that loads the main view; DeployQrcodeAffairs stops both
 * timers.
 */
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json.Linq;
using SenDetector;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reactive.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.LoginModel;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Service.Core.Helpers;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Business;
using LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel.ImageSave;
using LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel.ScanQrcodeModels;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.WpfClient.UI.CustomCotrols;
using MiviDor.Printer;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel
{
    /// <summary>
    /// MEF export with NonShared creation, so each import gets its own view model, timers and login
    /// guard.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class LogInViewModel : ScViewModelBase
    {
        #region Field
        /// <summary>
        /// Used to publish navigation messages that are identified by string keys, and to subscribe
        /// to mode changes.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// BeginLogin sets this before talking to the server and clears it on every exit path, so a
        /// second login started meanwhile (button plus QR auto-login) returns at once.
        /// </summary>
        private bool _isLogging = false;
        /// <summary>
        /// Status-polling timer (1.5 s), replaced by a new instance each time QrcodeScanAndReturn
        /// runs.
        /// </summary>
        private System.Timers.Timer _qrLoginStatusTimer;
        /// <summary>
        /// Timer that fires every 5 minutes, created when the QR image is shown; when it fires and
        /// no decisive status has arrived, the QR code is treated as expired.
        /// </summary>
        private System.Timers.Timer _qrFiveMinsTimer;
        /// <summary>
        /// Last decisive scan status (user_pass, user_deny or wait_user_auth) stored by the poll;
        /// null means no answer yet. DeployQrcodeAffairs and QrcodeScanAndReturn reset it.
        /// </summary>
        private ScanDataModel _authResultModel = null;

        #endregion

        #region Constructor
        /// <summary>
        /// MEF supplies the event aggregator through this constructor.
        /// </summary>
        [ImportingConstructor]
        public LogInViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            // Runs before the commands below are assigned; the argument only passes through to
            // ChangeLoginMode, which does not read it.
            InitLogin(new WpfClientMessageEventArg("s"));
            // LoginCommand is enabled only while CanLogin holds, i.e. user name and password are
            // both filled.
            LoginCommand = new RelayCommand(Login, CanLogin);
            ShowRegisterCommand = new RelayCommand(ShowRegister);
            CopyDeviceSidCommand = new RelayCommand(CopyDeviceSid);
            ShowSeverSettingsCommand = new RelayCommand(DoShowSeverSettingsCommand);
            // Closing the login window ends the whole application, not just this view.
            this.CloseWindowCommand = new RelayCommand(() =>
            {
                Application.Current.Shutdown();
            });
            AdministratorBackgroundCommand = new RelayCommand(OpenAdministratorBackground);
            // The mode label and connection check are refreshed whenever a ChangeLoginModeEvent
            // message arrives.
            eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ChangeLoginModeEvent", (WpfClientMessageEventArg obj) =>
            {
                ChangeLoginMode(obj);
            }, true);
            SystemSleepMgt.PreventSleep(true);
        }

        /// <summary>
        /// Sets the label from SystemValue.IsMainHost and starts a connection check; InitLogin
        /// calls this and then CheckConnection again, so two probes run at start-up.
        /// </summary>
        private void ChangeLoginMode(WpfClientMessageEventArg obj)
        {
            // The two strings are the host-mode and secondary-mode labels.
            LoginMode = SystemValue.IsMainHost ? "主机模式" : "从机模式";
            CheckConnection();
        }

        private void DoShowSeverSettingsCommand()
        {
            // Asks a subscriber to open the server settings window; nothing here waits for a
            // reply.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("DisplayServerSettingsWindow"));
        }

        private void ShowRegister()
        {
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowRegister"));
        }

        private void CopyDeviceSid()
        {
            // Clears first so that only the device GUID is left on the clipboard.
            Clipboard.Clear();
            Clipboard.SetDataObject(ConfigManager.Instance.Config.GUID);
        }
        #endregion

        #region Properties

        /// <summary>
        /// 登录参数
        /// </summary>
        public RequestLoginModel RequestLoginDTOViewModel { get; set; }

        /// <summary>
        /// 登录命令
        /// </summary>
        public ICommand LoginCommand { get; set; }
        #endregion
        #region Method
        /// <summary>
        /// Always requests the main view; after an in-app restart it also asks for the web
        /// navigation to be loaded again.
        /// </summary>
        private void GoToMain()
        {
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("FirstLoadMainView"));
            if (SystemValue.IsRestartApp)
            {
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("LoadWebNavEvent"));
            }
        }

        private void InitLogin(WpfClientMessageEventArg obj)
        {
            this.ScanSuccessVisible = Visibility.Collapsed;
            this.QrcodeInfoFontColor = Brushes.Black;
            ChangeLoginMode(obj);
            //检查服务器连接状态
            CheckConnection();

            // Queued on the UI dispatcher, so RequestLoginDTOViewModel stays null until this runs,
            // and until then CanLogin returns false. The model starts with the configured domain,
            // an empty password and IsRemember set to true.
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                this.RequestLoginDTOViewModel = new RequestLoginModel() { Domain = BackStageProcess.BackStageService.SystemConfig.CurrentConfig.DomainName, Password = string.Empty, IsRemember = true };
                RaisePropertyChangedEvent("RequestLoginDTOViewModel");
                // Quick reachability probe with a 5000 ms timeout argument. When it fails nothing
                // is filled in and the QR flow does not start.
                if (!MySqlHelper.IsConnectionWithSocket(ConfigManager.Instance.Config.Server.Address, 6307, 5000))
                {

                }
                else
                {
                    // Looks up the last user who logged in on this device GUID; when there is
                    // none, ReCreateQrcodeCommand stays null and no QR thread is started.
                    var result = SqlServiceHelper.Services.UserService.GetLastLoginUser(ConfigManager.Instance.Config.GUID);
                    if (result == null)
                        return;

                    this.RequestLoginDTOViewModel.UserName = result.Email;
                    this.RequestLoginDTOViewModel.IsRemember = result.IsRemember;
                    if (result.IsRemember)
                    {
                        // The stored password is copied only when the user chose "remember";
                        // otherwise the field stays empty and the user must type it.
                        this.RequestLoginDTOViewModel.Password = result.Password;
                    }
                    SystemValue.EngineGroupId = result.EngineGroupId;
                    // The regenerate command is created here rather than in the constructor, so
                    // the view must be told about it by name.
                    this.ReCreateQrcodeCommand = new RelayCommand(ReGenerateQrcode);
                    RaisePropertyChangedEvent("ReCreateQrcodeCommand");
                    StartQrcodeScanThread();

                }
            }));
        }

        /// <summary>
        /// Sets IsLoading and a "connecting" text at once, then runs the probe on a background
        /// scheduler with a 10,000 ms timeout (1 * 10 * 1000). The OnNext callback clears IsLoading
        /// after the probe has set Status and the text. The address "localhost" is shown as the
        /// local-machine label instead of the raw address.
        /// </summary>
        private void CheckConnection()
        {
            IsLoading = true;
            ServerText = $"服务器连接中...{Environment.NewLine}{(ConfigManager.Instance.Config.Server.Address.Equals("localhost") ? "本机" : ConfigManager.Instance.Config.Server.Address)}";
            Observable.Start(() =>
            {
                // This blocking probe runs off the UI thread, so Status and ServerText raise
                // change notifications from that worker thread.
                if (MySqlHelper.IsConnectionWithSocket(ConfigManager.Instance.Config.Server.Address, 6307, 1 * 10 * 1000))
                {
                    Status = StatusTypeEnum.Connected;
                    ServerText = $"服务器连接正常{Environment.NewLine}{(ConfigManager.Instance.Config.Server.Address.Equals("localhost") ? "本机" : ConfigManager.Instance.Config.Server.Address)}";
                }
                else
                {
                    Status = StatusTypeEnum.Error;
                    ServerText = $"服务器连接异常{Environment.NewLine}{(ConfigManager.Instance.Config.Server.Address.Equals("localhost") ? "本机" : ConfigManager.Instance.Config.Server.Address)}";
                }
            }).Subscribe(prop =>
            {
                IsLoading = false;
            });

        }

        /// <summary>
        /// Each call starts a new thread for the QR start-up, because FiveMinutesAffairs makes a
        /// blocking HTTP request.
        /// </summary>
        private void StartQrcodeScanThread()
        {
            Thread thread = new Thread(FiveMinutesAffairs);
            thread.Start();
        }
        /// <summary>
        /// Shown only while the phone has scanned and the user still has to confirm there.
        /// </summary>
        private Visibility _scanSuccessVisible;
        public Visibility ScanSuccessVisible
        {
            get
            {
                return _scanSuccessVisible;
            }
            set
            {
                _scanSuccessVisible = value;
                RaisePropertyChangedEvent("ScanSuccessVisible");
            }
        }
        /// <summary>
        /// Black in the normal state, red while waiting for confirmation on the phone.
        /// </summary>
        private Brush _qrcodeInfoFontColor;
        public Brush QrcodeInfoFontColor
        {
            get
            {
                return _qrcodeInfoFontColor;
            }
            set
            {
                _qrcodeInfoFontColor = value;
                RaisePropertyChangedEvent("QrcodeInfoFontColor");
            }
        }
        /// <summary>
        /// Runs on a worker thread: it marks generation as busy, which makes ReGenerateQrcode
        /// ignore calls, and sends the blocking "init" request. It then moves the result to the UI
        /// thread, where it either shows the QR image and starts both timers, or covers the QR
        /// area.
        /// </summary>
        private void FiveMinutesAffairs()
        {
            this.RequestLoginDTOViewModel.QrcodeInfo = "正在请求生成二维码所需数据……";
            this.RequestLoginDTOViewModel.IsGeneratingQrcode = true;
            var scanModel = GetHaoxiaoerScanLoginResult("init");
            Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
            {
                // Only an init reply whose status is "wait_user_check" (case-insensitive) counts
                // as success; a null reply or missing data falls to the else branch.
                if (scanModel != null && scanModel.Data != null && scanModel.Data.Status.Equals("wait_user_check", StringComparison.OrdinalIgnoreCase))
                {
                    this.RequestLoginDTOViewModel.IsGeneratingQrcode = false;
                    var device_sid = ConfigManager.Instance.Config.GUID;
                    // The QR content is a URL carrying the device GUID and the current time stamp,
                    // drawn as a 250 x 250 image.
                    long timeStamp = DatetimeHelper.GetTimeStamp(DateTime.Now);
                    var url = string.Format("http://download.example/download/haoxiaoer?device_sid={0}&timestamp={1}", device_sid, timeStamp);
                    this.RequestLoginDTOViewModel.QrCodeImage = new QRHandler().CreateQRCode(url, 250, 250);
                    this.RequestLoginDTOViewModel.CoverImageVisible = System.Windows.Visibility.Collapsed;
                    this.RequestLoginDTOViewModel.ReGenerateQrcodeVisible = System.Windows.Visibility.Collapsed;
                    this.RequestLoginDTOViewModel.QrcodeVisible = System.Windows.Visibility.Visible;
                    this.RequestLoginDTOViewModel.QrcodeInfo = "请登录好小二APP，打开扫一扫";
                    // This thread only creates and starts the 1.5 s polling timer, then ends.
                    Thread th = new Thread(QrcodeScanAndReturn);
                    th.Start();
                    // 1000 * 60 * 5 = 300,000 ms. With AutoReset on, it keeps firing every 5
                    // minutes until DeployQrcodeAffairs stops it.
                    _qrFiveMinsTimer = new System.Timers.Timer(1000 * 60 * 5);
                    _qrFiveMinsTimer.Elapsed -= new System.Timers.ElapsedEventHandler(_qrFiveMinsTimer_Elapsed);
                    _qrFiveMinsTimer.Elapsed += new System.Timers.ElapsedEventHandler(_qrFiveMinsTimer_Elapsed);
                    _qrFiveMinsTimer.AutoReset = true;
                    _qrFiveMinsTimer.Enabled = true;
                    _qrFiveMinsTimer.Start();
                }
                else
                {
                    // The cover is shown without a regenerate button, and both timers are stopped.
                    CoverQrcode(true, false, true);
                    SysLogsManager.Instance.AddLogs("异常-获取等待验证标志失败:");
                }
                // The confirm hint and the red colour are reset whatever the init result was.
                this.ScanSuccessVisible = Visibility.Collapsed;
                this.QrcodeInfoFontColor = Brushes.Black;
            }));
        }
        /// <summary>
        /// Shared handler. The 5-minute timer calls it on a timer thread, and the poll calls it
        /// directly with null arguments after storing a decisive status. The branch is chosen only
        /// by _authResultModel: null means timeout.
        /// </summary>
        void _qrFiveMinsTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.ScanSuccessVisible = Visibility.Collapsed;
            this.QrcodeInfoFontColor = Brushes.Black;
            if (_authResultModel != null)
            {
                if (_authResultModel.Status.Equals("user_pass", StringComparison.OrdinalIgnoreCase))
                {
                    // The server returns the account credentials after phone approval; they go
                    // into the login model, and Login starts only when both are non-empty.
                    this.RequestLoginDTOViewModel.UserName = _authResultModel.Account.Email;
                    this.RequestLoginDTOViewModel.Password = _authResultModel.Account.Password;
                    this.RequestLoginDTOViewModel.QrcodeInfo = "请登录好小二APP，打开扫一扫";
                    if (CanLogin())
                    {
                        this.Login();
                    }
                    // Runs right after Login returns, and Login only queues BeginLogin, so the QR
                    // area is covered and both timers are stopped while the login request is still
                    // in progress.
                    CoverQrcode(false, true, true);
                }
                else if (_authResultModel.Status.Equals("user_deny", StringComparison.OrdinalIgnoreCase))
                {
                    // On denial the timers are stopped first, and then a fresh QR code is
                    // requested; that request is skipped if generation is still marked busy.
                    CoverQrcode(false, true, true);
                    this.ReGenerateQrcode();
                }
                else if (_authResultModel.Status.Equals("wait_user_auth", StringComparison.OrdinalIgnoreCase))
                {
                    this.ScanSuccessVisible = Visibility.Visible;
                    this.QrcodeInfoFontColor = Brushes.Red;
                    this.RequestLoginDTOViewModel.QrcodeInfo = "请在好小二上确认登录。";
                    // Timers are deliberately not stopped here (needDeployMemory false), so
                    // polling goes on until user_pass or user_deny arrives. If the 5-minute timer
                    // fires while the status is still wait_user_auth, this branch simply runs
                    // again.
                    CoverQrcode(true, false, false);
                }
            }
            else
            {
                //关闭二维码扫描界面并显示超时刷新按钮，点击刷新后重新开始扫二维码流程。
                this.RequestLoginDTOViewModel.QrcodeInfo = "等待扫码超时，请点击重新生成二维码。";
                // Stops both timers, so after a timeout only the regenerate button restarts the
                // flow.
                CoverQrcode(false, true, true);
            }
        }
        private void QrcodeScanAndReturn()
        {
            // Cleared before polling starts, so a status from an earlier QR code cannot be used
            // for this one.
            _authResultModel = null;
            _qrLoginStatusTimer = new System.Timers.Timer(1500);
            _qrLoginStatusTimer.Elapsed -= new System.Timers.ElapsedEventHandler(_qrLoginStatustimer_Elapsed);
            _qrLoginStatusTimer.Elapsed += new System.Timers.ElapsedEventHandler(_qrLoginStatustimer_Elapsed);
            _qrLoginStatusTimer.AutoReset = true;
            _qrLoginStatusTimer.Enabled = true;
            _qrLoginStatusTimer.Start();
        }

        /// <summary>
        /// Each tick makes a blocking "status" request. Only the three decisive statuses are stored
        /// and passed on; any other status, or a null reply, is ignored and the next tick tries
        /// again. Example: the phone scans, "wait_user_auth" shows the red prompt, and a later
        /// "user_pass" logs in.
        /// </summary>
        void _qrLoginStatustimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            var scanModel = GetHaoxiaoerScanLoginResult();
            if (scanModel != null && scanModel.Data != null)
            {
                if (scanModel.Data.Status.Equals("user_pass", StringComparison.OrdinalIgnoreCase)
                || scanModel.Data.Status.Equals("user_deny", StringComparison.OrdinalIgnoreCase)
                || scanModel.Data.Status.Equals("wait_user_auth", StringComparison.OrdinalIgnoreCase))
                {
                    _authResultModel = scanModel.Data;
                    _qrFiveMinsTimer_Elapsed(this, null);
                }
            }
        }

        /// <summary>
        /// 重新生成二维码
        /// </summary>
        public void ReGenerateQrcode()
        {
            // Ignored while an init request is still in progress, so two generation threads cannot
            // overlap.
            if (this.RequestLoginDTOViewModel.IsGeneratingQrcode == true)
                return;
            this.ScanSuccessVisible = Visibility.Collapsed;
            this.QrcodeInfoFontColor = Brushes.Black;
            // Old timers are stopped before the new thread makes new ones, so a previous timer
            // cannot act on the new QR code.
            DeployQrcodeAffairs();
            StartQrcodeScanThread();
        }

        /// <summary>
        /// 二维码覆盖
        /// </summary>
        /// <param name="showCover"></param>
        /// <param name="showRegenerate"></param>
        /// <param name="needDeployMemory"></param>
        private void CoverQrcode(bool showCover = true, bool showRegenerate = false, bool needDeployMemory = true)
        {
            // The overlay changes are queued to the UI thread, and the QR image is always hidden.
            // showCover picks the cover image and showRegenerate the refresh button.
            Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
            {
                this.RequestLoginDTOViewModel.CoverImageVisible = showCover ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                this.RequestLoginDTOViewModel.ReGenerateQrcodeVisible = showRegenerate ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                this.RequestLoginDTOViewModel.QrcodeVisible = System.Windows.Visibility.Collapsed;
            }));
            // Stopping the timers happens at once on the calling thread, possibly before the
            // queued UI update has run.
            if (needDeployMemory)
            {
                DeployQrcodeAffairs();
            }
        }

        /// <summary>
        /// Stops both timers but keeps them (null checks, because they are created lazily), and
        /// clears the stored status, so a later 5-minute tick counts as a timeout.
        /// </summary>
        private void DeployQrcodeAffairs()
        {
            if (_qrLoginStatusTimer != null)
            {
                _qrLoginStatusTimer.Stop();
            }
            if (_qrFiveMinsTimer != null)
            {
                _qrFiveMinsTimer.Stop();
            }
            _authResultModel = null;
        }

        /// <summary>
        /// Posts the device GUID and an action to the cloud QR-auth endpoint: "init" when a QR code
        /// is created, and the default "status" for polling. It returns null if the reply does not
        /// deserialize or if anything throws; callers read null as "no decision". The raw reply is
        /// logged only in debug mode.
        /// </summary>
        private ScanNormalModel GetHaoxiaoerScanLoginResult(string action = "status")
        {
            try
            {
                string url = string.Format("{0}/rest/ApiQrAuth/AuthReceived", GlobalConfig.Instance.CloudIp);
                var hpram = string.Format("device_sid={0}&action={1}", ConfigManager.Instance.Config.GUID, action);
                var result = HttpBaseHelper.Instance.GetHttpData(url, hpram, "post");
                var scanModel = Newtonsoft.Json.JsonConvert.DeserializeObject<ScanNormalModel>(result);
                if (scanModel != null)
                {
                    return scanModel;
                }
                else
                {
                    if (ConfigManager.Instance.Config.IsDebugMode)
                    {
                        SysLogsManager.Instance.AddLogs("异常-获取扫码登录结果失败， jsonRlt: " + result);
                    }
                    return null;
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("异常-扫码登录相关:" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// The firewall rule call runs first on the caller's thread. The waiting indicator is then
        /// shown, and BeginLogin is started in the background; this method returns without waiting.
        /// </summary>
        private void Login()
        {
            BackStageProcess.BackStageService.SysFirewallManager.FixSpareRules();

            IsShowWaiting = true;
            Observable.ToAsync(BeginLogin).Invoke();
        }

        private void ShowMsgBox(string msg)
        {
            // Queued with BeginInvoke, so a worker thread can show a message without waiting for
            // the user to close it.
            Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() => { messageBoxService.Show(msg, "提示"); }));
        }

        /// <summary>
        /// Asks the user, through a blocking Dispatcher.Invoke, whether to switch accounts. It then
        /// calls the truncateDataTrue or truncateDataFalse endpoint to match the answer, even when
        /// the answer is No. A server failure with a message shows that message and returns false;
        /// otherwise the user's choice is returned.
        /// </summary>
        private bool IsChangeLoginUser()
        {
            string msg = "  请确认是否切换账号？" + Environment.NewLine + Environment.NewLine +
                         "  请保证之前账号所有订单都已结账，" + Environment.NewLine +
                         "  并且已交班，否则可能会导致数据丢失!    ";

            var mbTips = Dispatcher.Invoke(DispatcherPriority.Send, new Func<bool>(() =>
                 {
                     var result = messageBoxService.Show(msg, "提示", MessageBoxButton.YesNo);
                     return result == MessageBoxResult.Yes;
                 }));
            // Dispatcher.Invoke returns object, so the Yes/No answer is cast back to bool here.
            var url = $"{UrlPathInfo.Instance.UrlBasePath}{((bool)mbTips ? "Users/truncateDataTrue" : "Users/truncateDataFalse")}";
            var result1 = HttpBaseHelper.Instance.GetRequestJObjectSync(url, "", 0);
            if ((!(bool)result1["result"]) && result1["msg"] != null &&
                !string.IsNullOrEmpty(result1["msg"].ToString()))
            {
                Dispatcher.Invoke(DispatcherPriority.Send,
                    new Action(
                        () => { messageBoxService.Show(result1["msg"].ToString(), "提示", MessageBoxButton.OK); }));
                return false;
            }
            return (bool)mbTips;
        }

        private bool CanLogin()
        {
            // Needs the model to exist (it is created later by InitLogin's queued step) and both
            // user name and password to be non-empty.
            return this.RequestLoginDTOViewModel != null && !string.IsNullOrEmpty(this.RequestLoginDTOViewModel.UserName) &&
                   !string.IsNullOrEmpty(this.RequestLoginDTOViewModel.Password);
        }

        /// <summary>
        /// Only the "switch account" answer followed by Yes goes round the loop again (continue);
        /// every other outcome leaves it. The server's msg text picks the branch: head-office admin
        /// account, switch account, success, or generic failure.
        /// </summary>
        private void BeginLogin()
        {
            try
            {
                if (this.RequestLoginDTOViewModel == null)
                {
                    return;
                }

                if (_isLogging)
                {
                    return;
                }

                _isLogging = true;
                // The trimmed name is written back into the model, so it is also what gets sent
                // and saved.
                if (this.RequestLoginDTOViewModel.UserName != null)
                {
                    this.RequestLoginDTOViewModel.UserName = this.RequestLoginDTOViewModel.UserName.Trim();
                }

                while (true)
                {
                    IsShowWaiting = true;
                    Message = "登录中...";
                    // Kernel is set again on each pass, before the model is serialized as the
                    // request body.
                    RequestLoginDTOViewModel.Kernel = SystemValue.PhpVersion;
                    var request = SingleJsonConvertHelper.Instance.ConvertToString(this.RequestLoginDTOViewModel);
                    var result = HttpBaseHelper.Instance.GetRequestJObjectSync(
                        UrlPathInfo.Instance.UsersLogin, request, 0);
                    string msg = result["msg"].ToString();
                    bool isLoginSucess = (bool)result["result"];
                    // The server refused because a head-office admin account was used. The user
                    // may open the admin back office, and the login ends there.
                    if (!isLoginSucess && msg.Contains("总管理账号"))
                    {
                        var warnning = string.Format("登录失败:请使用门店账号登录？{0}若没有门店账号,请进入总管理账号账号后台创{0}建！", Environment.NewLine);

                        var shouldNavToAdminBack =
                              (bool)Dispatcher.Invoke(DispatcherPriority.Send,
                                  new Func<bool>(
                                      () =>
                                          MessageBoxModule.ShowCustomMessageBox(warnning, "提示", "进入总管理账号", "")));
                        if (shouldNavToAdminBack && AdministratorBackgroundCommand != null)
                        {
                            AdministratorBackgroundCommand.Execute(null);
                        }
                        _isLogging = false;
                        IsShowWaiting = false;
                        return;
                    }
                    // The server needs confirmation to switch to another account. After an in-app
                    // restart this is refused outright; otherwise the user is asked.
                    if (!isLoginSucess && msg.Contains("切换账户"))
                    {
                        if (SystemValue.IsRestartApp)
                        {
                            _isLogging = false;
                            HttpBaseHelper.Instance.ShowMessage("请登录同一商户下的账号。", "提示");
                            IsShowWaiting = false;
                            return;
                        }
                        if (IsChangeLoginUser())
                        {
                            // Cleared before the same request is sent again, so the next account
                            // does not inherit the previous category selection.
                            ConfigManager.Instance.Config.ShowedCategories = "";
                            continue;
                        }
                        IsShowWaiting = false;
                        break;
                    }
                    if (isLoginSucess)
                    {
                        // Stops QR polling first; otherwise a later user_pass poll could start a
                        // second login for the same session.
                        DeployQrcodeAffairs();
                        SaveLoginInfo(result);
                        Message = "登录成功";
                        try
                        {
                            // If data or open_third_platform is missing, the resulting exception
                            // is logged and the value falls back to "0".
                            SystemValue.OpenThirdPlatform = result["data"]["open_third_platform"].ToString();
                        }
                        catch (Exception ex)
                        {
                            SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                            SystemValue.OpenThirdPlatform = "0";
                        }
                        // Background follow-up. A main host that has not restarted starts the HTTP
                        // timer and, on the very first run, calls SetMainHost once (IsFirstRun is
                        // cleared first). A secondary machine reloads its URLs from the configured
                        // server address and port and clears processes.
                        Observable.Start(() =>
                        {
                            if (SystemValue.IsMainHost)
                            {
                                if (!SystemValue.IsRestartApp)
                                {
                                    SysLogsManager.Instance.AddLogs("启动进程监听");
                                    HttpBaseHelper.Instance.InitHttpTimer();
                                    if (SystemValue.IsFirstRun)
                                    {
                                        SystemValue.IsFirstRun = false;
                                        SetMainHost();
                                    }
                                }
                            }
                            else
                            {
                                UrlPathInfo.Instance.LoadUrl(ConfigManager.Instance.Config.Server.Address, ConfigManager.Instance.Config.Server.Port);
                                SysLogsManager.Instance.AddLogs("从机器不监听");
                                BackStageProcess.BackStageService.ServiceOperation.Instance.ClearProcess();
                            }
                        });
                        //如果登录成功但是不是付费用户，提示只有付费用户才能以从机登录
                        if (!SystemValue.IsMainHost && !SystemValue.IsPayedUser)
                        {
                            // This check runs after the session has already been saved and the
                            // background follow-up started; only navigation to the main view is
                            // skipped.
                            HttpBaseHelper.Instance.ShowMessage("抱歉！从机模式登录，只对付费用户开放。\r\n如有疑问请联系我们！", "提示");
                            IsShowWaiting = false;
                            break;
                        }

                        IsShowWaiting = false;
                        // Success is the only path that opens the main view.
                        GoToMain();
                        break;
                    }

                    // Generic failure. A secondary machine first asks the host to check its
                    // database; if that check fails, it shows "is the system running on the host?"
                    // instead of the server message.
                    JObject result1;
                    string strRes = null;
                    if (!SystemValue.IsMainHost)
                    {
                        result1 =
                            HttpBaseHelper.Instance.GetRequestJObjectSync(
                                UrlPathInfo.Instance.OtherCheckMysql, "", 0);
                        if (!SingleJsonConvertHelper.Instance.CheckJsonResult(result1, out strRes))
                        {
                            IsShowWaiting = false;
                            ShowMsgBox("请检查，主机上系统是否在运行？");
                            break;
                        }
                    }
                    IsShowWaiting = false;
                    // A message containing "timed out" (case-insensitive) is replaced by a
                    // friendlier timeout text; any other message is shown as is.
                    if (msg != null && msg.ToLower().Contains("timed out"))
                    {
                        ShowMsgBox("登录失败：操作超时，请重试");
                    }
                    else
                    {
                        ShowMsgBox(string.Format("登录失败：{0}", msg));
                    }
                    break;
                }
                // Reached after every break, so the guard is cleared for the next attempt.
                _isLogging = false;
            }
            catch (Exception ex)
            {
                // Any exception in the loop is logged, the guard and the waiting indicator are
                // reset, and the exception message is shown.
                SysLogsManager.Instance.AddError(ex, "会员登录", "");
                _isLogging = false;
                IsShowWaiting = false;
                ShowMsgBox(string.Format("登录失败：{0}", ex.Message));
            }

        }

        /// <summary>
        /// Copies the session from result["data"] into SystemValue. engine_id, main_user_id and
        /// support_tel may be missing and become ""; a missing required field throws. The catch
        /// then resets only MerchantName, UserType and ShopType, and fields assigned before the
        /// failure keep their new values.
        /// </summary>
        private void SaveLoginInfo(JObject result)
        {
            try
            {
                SystemValue.UserName = this.RequestLoginDTOViewModel.UserName;
                SystemValue.UserId = result["data"]["user_id"].ToString();
                SystemValue.MasterId = result["data"]["master_id"].ToString();

                SystemValue.EngineId = result["data"]["engine_id"] != null
                    ? result["data"]["engine_id"].ToString()
                    : "";
                SystemValue.MainUserId = result["data"]["main_user_id"] != null
                    ? result["data"]["main_user_id"].ToString() : "";
                // True when master_id equals main_user_id; for example "42" and "42" give true,
                // while a missing main_user_id ("") gives false unless master_id is "" too.
                SystemValue.IsSingleStore = SystemValue.MasterId.Equals(SystemValue.MainUserId);
                SystemValue.Token = result["data"]["token"].ToString();
                SystemValue.RealName = result["data"]["name"].ToString();
                SystemValue.MerchantName = result["data"]["merchant_name"].ToString();
                SystemValue.SupportTel = result["data"]["support_tel"] != null ? result["data"]["support_tel"].ToString() : "";
                // User data is loaded on another task, at the same time as the rest of this
                // method.
                AsyncInvokingHelper.Instance.AsyncTaskCall(() =>
                {
                    UserManager.Instance.InitialData();
                });
                int userType;
                // A numeric industry_id is used as it is, for example "3" gives 3; anything
                // non-numeric falls back to 1.
                SystemValue.UserType = int.TryParse(result["data"]["industry_id"].ToString(), out userType) ? userType : 1;
                SystemValue.ShopType = result["data"]["shop"].ToString();
                // is_free true means a free account, so IsPayedUser is false.
                SystemValue.IsPayedUser = !((bool)result["data"]["is_free"]);

                if (SystemValue.IsPayedUser && SystemValue.IsMainHost && !SystemValue.IsRestartApp)
                {
                    // Opened only for paid accounts on the main host that are not restarting.
                    Detector.OpenProbe("");
                }
                // The order matters: GetLoginAdminerInfo runs before GetLoginStaffId, which reads
                // SystemValue.LoginAdminerId.
                SystemValue.OperatorUserId = SqlServiceHelper.Services.UserService.GetOperatorUserId(SystemValue.UserName);
                SqlServiceHelper.Services.UserService.GetLoginAdminerInfo();
                SystemValue.LoginStaffId = SqlServiceHelper.Services.UserService.GetLoginStaffId(SystemValue.LoginAdminerId);
                SystemValue.FengNiaoEnabled = SqlServiceHelper.Services.UserService.GetFengNiaoStatus();
                SystemValue.IsWeixinApplyPassed = SettingService.IsPayApplyPassed("yee_wx");
                SystemValue.IsAlipayApplyPassed = SettingService.IsPayApplyPassed("alipay");
                SqlServiceHelper.Services.UserService.GetCountSetting();
                // Logo download and resizing run in the background, so login does not wait for the
                // network.
                Observable.Start(() =>
                {
                    //对Logo进行预处理
                    this.PrepareLogo();
                });

            }
            catch
            {
                SystemValue.MerchantName = "";
                SystemValue.UserType = 1;
                SystemValue.ShopType = "";
            }
        }

        /// <summary>
        /// The file name is the part after the last '/', for example ".../img/logo.png" gives
        /// Resources\logo.png under the current directory. The file is downloaded only if it is
        /// missing. If either the 80 or the 58 version is missing, both are written again. If the
        /// logo still does not exist, all three paths are cleared; an exception clears only
        /// LocalLogoPath.
        /// </summary>
        private void PrepareLogo()
        {
            try
            {
                var logoUrl = SqlServiceHelper.Services.UserService.GetMerchantsLogo();
                if (string.IsNullOrEmpty(logoUrl))
                    return;
                string fileName = logoUrl.ToString().Substring(logoUrl.ToString().LastIndexOf("/") + 1);
                string localLogoPath = string.Format(@"{0}\Resources\{1}", Environment.CurrentDirectory, fileName);
                if (!File.Exists(localLogoPath))
                {
                    SaveImageFromWeb(logoUrl, Environment.CurrentDirectory + @"\Resources\", "");
                }
                if (File.Exists(localLogoPath))
                {
                    SystemValue.LocalLogoPath = localLogoPath;
                    SystemValue.LocalLogoPath80 = string.Format(@"{0}\Resources\80_{1}", Environment.CurrentDirectory, fileName);
                    SystemValue.LocalLogoPath58 = string.Format(@"{0}\Resources\58_{1}", Environment.CurrentDirectory, fileName);
                    if (!File.Exists(SystemValue.LocalLogoPath80) || !File.Exists(SystemValue.LocalLogoPath58))
                    {
                        LogoCompress.CompressImage(localLogoPath, SystemValue.LocalLogoPath80, 80);
                        LogoCompress.CompressImage(localLogoPath, SystemValue.LocalLogoPath58, 58);
                    }
                }
                else
                {
                    SystemValue.LocalLogoPath = "";
                    SystemValue.LocalLogoPath80 = "";
                    SystemValue.LocalLogoPath58 = "";
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("异常-PrepareLogo:" + ex.Message);
                SystemValue.LocalLogoPath = "";
            }


        }

        /// <summary>
        /// Downloads with a 3000 ms timeout and saves under path plus the last URL segment (the
        /// fileName argument is overwritten), but only when the Content-Type starts with "image/".
        /// It returns the saved name, or "" for a non-image reply. Errors are logged and rethrown
        /// to PrepareLogo.
        /// </summary>
        private string SaveImageFromWeb(string imgUrl, string path, string fileName)
        {
            try
            {
                string url = imgUrl.ToString().Substring(imgUrl.ToString().LastIndexOf("/") + 1);
                string suffix = ".jpg";
                string[] fixList = new[] { ".jpg", ".jpeg", ".png", ".gif", ".bmp" };
                string fileType = imgUrl.ToString().Substring(imgUrl.ToString().LastIndexOf("."));
                string filePath = "";
                foreach (var item in fixList)
                {
                    if (fileType.ToLower().Equals(item))
                    {
                        break;
                    }
                    if (item.Equals(".bmp"))
                        fileType = suffix;
                }
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(imgUrl);
                req.UserAgent = "Mozilla/6.0 (MSIE 6.0; Windows NT 5.1; Natas.Robot)";
                req.Timeout = 3000;
                WebResponse wr = req.GetResponse();
                Stream s = wr.GetResponseStream();
                if (wr.ContentType.ToLower().StartsWith("image/"))
                {
                    byte[] b = new byte[1024];
                    int length = (int)wr.ContentLength;
                    int leng = 0;
                    fileName = url;
                    FileStream fs = new FileStream(path + fileName, FileMode.Create);
                    // Copies in chunks of up to 1024 bytes until ContentLength bytes are written
                    // or the stream ends; for example, 2500 bytes are read as 1024 + 1024 + 452.
                    while (leng < length)
                    {
                        int i = s.Read(b, 0, 1024);
                        if (i <= 0)
                            break;

                        fs.Write(b, 0, i);
                        leng += i;
                    }
                    fs.Close();
                    s.Close();
                    wr.Close();
                    filePath = fileName;
                    return filePath;
                }
                else
                {
                    return "";
                }

            }
            catch (Exception ex)
            {
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                throw;
            }
        }

        /// <summary>
        /// Builds the admin back-office address by swapping the shop host part of the configured
        /// domain for the admin host. It then opens the login page with Process.Start; a failure is
        /// only logged.
        /// </summary>
        private void OpenAdministratorBackground()
        {
            var domainName = BackStageProcess.BackStageService.SystemConfig.CurrentConfig.DomainName.Replace("shop-main.example", "shop-admin.example");
            string href = "http://" + domainName + "/Users/login";
            try
            {
                Process.Start(href);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "打开总管理员后台:" + href, "");
            }
        }
        /// <summary>
        /// Sends the session token and device GUID to the cloud dontlogout_set endpoint without
        /// waiting; success, a false result and exceptions are only logged. It is called once, on
        /// the first successful main-host login.
        /// </summary>
        private void SetMainHost()
        {
            string url = string.Format("{0}/rest/CMemberDevices/dontlogout_set",
                    GlobalConfig.Instance.CloudIp);
            var fhram = string.Format("token={0}&device_sid={1}", SystemValue.Token, ConfigManager.Instance.Config.GUID);
            HttpBaseHelper.Instance.GetRequestJObjectAsync(url, fhram, (JObject result) =>
            {
                if ((bool)result["result"])
                {
                    SysLogsManager.Instance.AddLogs("设置主机成功");
                }
                else
                {
                    SysLogsManager.Instance.AddLogs(string.Format("设置主机失败:{0}", result.ToString()));
                }
            }, (Exception ex) =>
            {
                SysLogsManager.Instance.AddError(ex, "设置主机异常", "");
            });

        }

        #endregion

        #region Commands

        public ICommand ShowRegisterCommand { get; set; }
        public ICommand ShowSeverSettingsCommand { get; set; }

        public ICommand CopyDeviceSidCommand { get; set; }

        public ICommand AdministratorBackgroundCommand { get; set; }

        /// <summary>
        /// Stays null unless InitLogin found a previous user on a reachable server; the property
        /// has no notifying setter, so InitLogin raises the change itself.
        /// </summary>
        public ICommand ReCreateQrcodeCommand { get; set; }
        #endregion

        #region Ui 绑定属性


        /// <summary>
        /// 模式
        /// </summary>
        private string _loginMode;

        /// <summary>
        /// 模式
        /// </summary>
        public string LoginMode
        {
            get { return _loginMode; }
            set
            {
                _loginMode = value;
                RaisePropertyChangedEvent("LoginMode");
            }
        }


        /// <summary>
        /// 服务器文字
        /// </summary>
        private string _ServerText;

        /// <summary>
        /// 服务器文字
        /// </summary>
        public string ServerText
        {
            // Set from CheckConnection's background thread as well as from the UI thread.
            get { return _ServerText; }
            set
            {
                _ServerText = value;
                RaisePropertyChangedEvent("ServerText");
            }
        }


        /// <summary>
        /// IsLoading
        /// </summary>
        private bool _IsLoading;

        /// <summary>
        /// IsLoading
        /// </summary>
        public bool IsLoading
        {
            // True from the start of CheckConnection until its background probe reports back.
            get { return _IsLoading; }
            set
            {
                _IsLoading = value;
                RaisePropertyChangedEvent("IsLoading");
            }
        }


        /// <summary>
        /// 状态
        /// </summary>
        private StatusTypeEnum _Status;

        /// <summary>
        /// 状态
        /// </summary>
        public StatusTypeEnum Status
        {
            // Connected or Error, decided by CheckConnection's 10-second socket probe.
            get { return _Status; }
            set
            {
                _Status = value;
                RaisePropertyChangedEvent("Status");
            }
        }
        #endregion
    }
}
