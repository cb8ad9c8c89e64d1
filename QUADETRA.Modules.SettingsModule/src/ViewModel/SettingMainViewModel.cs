/*
 * Drives the settings shell. It exposes one command per settings page, and each command either
 * loads a view into ArtMainRegion through RegionManage.LoadRegionView or navigates
 * SettingsSubRegion through the Prism region manager. It also runs closing settings, re-login,
 * restart and shutdown, and each of these ends by publishing a WpfClientMessageEvent for other
 * parts of the client to act on. The constructor builds every command, sets back-printer
 * visibility from whether this machine is the main host, then starts an asynchronous update check
 * whose callback later sets the upgrade badge. As a Shared MEF part, one instance serves every
 * importer.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using Microsoft.Expression.Interactivity.Core;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json.Linq;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Helpers;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.ViewTool;
using LorveZo.WpfClient.Transport.ClientService;
using WpfClient.Modules.SettingsModule.ViewModel.Common;
using LorveZo.Tool.TraceManager;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.SqlServiceHelper.Services;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace WpfClient.Modules.SettingsModule.ViewModel
{
    /// <summary>
    /// 设置主窗体视图模型
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class SettingMainViewModel : ScViewModelBase
    {
        /// <summary>
        /// Starts Collapsed, so the upgrade badge stays hidden unless the update check finds a
        /// newer remote version. A failed request, a null response or a failed service check leave
        /// it hidden.
        /// </summary>
        private Visibility _showUpgradeNum = Visibility.Collapsed;

        /// <summary>
        /// Injected aggregator through which every message from this view model is published.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// 点菜单牌功能命令
        /// </summary>
        public ICommand DeskMarkCmd { set; get; }
        /// <summary>
        /// 收银功能命令
        /// </summary>
        public ICommand SelloutCommand { get; private set; }
        /// <summary>
        /// 厨房功能命令
        /// </summary>
        public ICommand KitchenCommand { set; get; }
        /// <summary>
        /// 后台打印机设置命令
        /// </summary>
        public ICommand BackPrinterSetCommand { set; get; }
        /// <summary>
        /// 前台打印机设置命令
        /// </summary>
        public ICommand FrontPrinterSetCommand { set; get; }
        /// <summary>
        /// 标签打印机设置
        /// </summary>
        public ICommand TagPrinterSetCommand { set; get; }
        /// <summary>
        /// 打印模板配置
        /// </summary>
        public ICommand PrintTemplateCmd { set; get; }
        /// <summary>
        /// 打印顺序设置
        /// </summary>
        public ICommand PrintSequenceSetCmd { set; get; }
        /// <summary>
        /// 钱箱设置命令
        /// </summary>
        public ICommand DCBSettingsCommand { set; get; }
        /// <summary>
        /// 客显设置
        /// </summary>
        public ICommand ClientShowAndCashBoxCmd { set; get; }
        /// <summary>
        /// 电子秤设置
        /// </summary>
        public ICommand EScaleCmd { set; get; }
        /// <summary>
        /// 视频录制
        /// </summary>
        public ICommand LaidianbaoCmd { set; get; }
        /// <summary>
        /// 备份还原
        /// </summary>
        public ICommand LocalSaleInfoCmd { set; get; }
        /// <summary>
        /// Loads FunctionOptionSettingsUC into ArtMainRegion, the same view name that
        /// FunctionOptionCommand navigates into SettingsSubRegion instead.
        /// </summary>
        public ICommand DishesIconsSetCmd { set; get; }
        /// <summary>
        /// 日志
        /// </summary>
        public ICommand LogsCmd { set; get; }
        /// <summary>
        /// 帮助
        /// </summary>
        public ICommand ShowHelpCommand { set; get; }
        /// <summary>
        /// 软件升级
        /// </summary>
        public ICommand UpgradeCmd { set; get; }
        /// <summary>
        /// 数据同步命令
        /// </summary>
        public ICommand SyncDataCommand { set; get; }
        /// <summary>
        /// 一键重新登录
        /// </summary>
        public ICommand ClearLoginDataCmd { set; get; }
        /// <summary>
        /// 常规设置
        /// </summary>
        public ICommand CommonSettingsCommand { set; get; }

        /// <summary>
        /// 收银相关设置
        /// </summary>
        public ICommand PosSettingsCommand { set; get; }
        /// <summary>
        /// 功能选项设置
        /// </summary>
        public ICommand FunctionOptionCommand { set; get; }
        /// <summary>
        /// 系统参数设置
        /// </summary>
        public ICommand OtherCommand { set; get; }
        /// <summary>
        /// 退出系统（结束进程)
        /// </summary>
        public ICommand CloseProcessCommand { set; get; }

        /// <summary>
        /// 重新登录（重启）
        /// </summary>
        public ICommand ReLoginCommand { set; get; }

        /// <summary>
        /// 点击关闭设置窗体命令
        /// </summary>
        public ICommand CloseSettingsCommand { get; private set; }

        /// <summary>
        /// Has no initializer; the constructor always assigns it from SystemValue.IsMainHost.
        /// </summary>
        private Visibility _showBackPrinter;

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="eventAggregator"></param>
        /// <param name="serviceLocator"></param>
        /// <param name="regionManager"></param>
        [ImportingConstructor]
        public SettingMainViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator, IRegionManager regionManager)
        {
            _eventAggregator = eventAggregator;
            // serviceLocator and regionManager are members inherited from ScViewModelBase.
            // regionManager has to be set here before any NavigateView call.
            this.serviceLocator = serviceLocator;
            this.regionManager = regionManager;

            this.LoadCommand();
            // IsMainHost is read once at construction, and because the instance is shared, a later
            // change is not reflected.
            this.ShowBackPrinter = SystemValue.IsMainHost ? Visibility.Visible : Visibility.Collapsed;
            // Returns right away; the badge is set later from the response callback.
            CheckUpdateVersion();
        }

        private void CheckUpdateVersion()
        {
            string cloudIp = GlobalConfig.Instance.CloudIp;
            // The device GUID fills {0}, the device_sid query value, and the cloud address fills
            // {1}, the URL prefix, so the arguments appear in reverse order of use.
            string updateUrl = string.Format("{1}/rest/CSharpPhp/wpfPhpUpdate?device_sid={0}",
                                 ConfigManager.Instance.Config.GUID, cloudIp);

            // Takes two callbacks: the first receives the parsed JSON, the second receives any
            // exception raised by the request.
            HttpBaseHelper.Instance.GetRequestJObjectAsync(updateUrl, "", jObject =>
            {
                if (jObject != null)
                {
                    UpdateVersionModel serviceModel;
                    // serviceModel is read only when the check returns true; otherwise the badge
                    // keeps its last value.
                    bool serviceIsOK = SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(jObject, out serviceModel);
                    if (serviceIsOK)
                    {
                        // Versions are compared part by part as integers, for example "1.2.10" is
                        // lower than "1.3.1"; missing parts count as 0. A value with other
                        // characters makes int.Parse throw inside the callback.
                        // The upgrade badge shows when either the PHP side or the WPF side is
                        // behind the server; it stays hidden only when both local versions are at
                        // least the remote ones.
                        ShowUpgradeNum = (SysUpgrade.CompareVersion(SystemValue.PhpVersion, serviceModel.PhpInfo.Version) >= 0 && SysUpgrade.CompareVersion(SystemValue.AppVersion, serviceModel.WpfInfo.Version) >= 0) ? Visibility.Collapsed : Visibility.Visible;
                    }
                }
            }, ex =>
            {
                // Shows the exception text to the user and also logs the error with the request
                // URL for context.
                HttpBaseHelper.Instance.ShowMessage("CheckUpdateVersion发生异常:" + ex.Message, "");
                SysLogsManager.Instance.AddError(ex, updateUrl);
            });
        }

        /// <summary>
        /// Each command is created once, in the constructor, and the set is never replaced.
        /// SyncDataCommand and CloseSettingsCommand use ActionCommand; all the others use
        /// RelayCommand.
        /// </summary>
        private void LoadCommand()
        {
            this.DeskMarkCmd = new RelayCommand(this.DoSnackDeskMark);
            this.SelloutCommand = new RelayCommand(this.DoSellout);
            this.KitchenCommand = new RelayCommand(this.DoKitchenCommand);
            this.BackPrinterSetCommand = new RelayCommand(this.DoBackPrinterSetCmd);
            this.FrontPrinterSetCommand = new RelayCommand(this.DoFrontPrinterSetCmd);
            this.TagPrinterSetCommand = new RelayCommand(this.DoTagPrinterSetCmd);
            this.PrintTemplateCmd = new RelayCommand(this.DoPrintTemplateSetCmd);
            this.PrintSequenceSetCmd = new RelayCommand(this.DoPrintSequenceSetCmd);
            this.DCBSettingsCommand = new RelayCommand(this.DoDCBSettingsCommand);
            this.ClientShowAndCashBoxCmd = new RelayCommand(this.DoClientShowAndCashBoxCmd);
            this.EScaleCmd = new RelayCommand(DoEScaleCmd);
            this.LaidianbaoCmd = new RelayCommand(DoLaidianbaoCmd);
            this.LocalSaleInfoCmd = new RelayCommand(this.DoLocalSaleInfoCmd);
            this.DishesIconsSetCmd = new RelayCommand(this.DoDishesIconsSetCmd);
            this.LogsCmd = new RelayCommand(this.DoLogsCmd);
            this.ShowHelpCommand = new RelayCommand(this.DoShowHelpCommand);
            this.UpgradeCmd = new RelayCommand(this.DoUpgradeCmd);
            this.SyncDataCommand = new ActionCommand(this.DoSyncData);
            this.ClearLoginDataCmd = new RelayCommand(this.DoClearLoginDataCmd);
            this.FunctionOptionCommand = new RelayCommand(this.DoFunctionOptionCommand);
            this.OtherCommand = new RelayCommand(this.DoOtherCommand);
            this.CloseProcessCommand = new RelayCommand(this.DoCloseProcessCommand);
            this.ReLoginCommand = new RelayCommand(this.DoReLoginCommand);
            this.PosSettingsCommand = new RelayCommand(this.DoPosSettingsCommand);
            this.CloseSettingsCommand = new ActionCommand(() =>
            {
                // The config is written to storage before the three events go out: first the
                // return to the main view, then ClosePOSHandleEvent with an empty payload, then a
                // goods cache refresh with true.
                ConfigManager.Instance.SaveConfig();
                this._eventAggregator.GetEvent<WpfClientMessageEvent>()
                    .Publish(new WpfClientMessageEventArg("ShowMainView"));
                this._eventAggregator.GetEvent<ClosePOSHandleEvent>().Publish("");
                this._eventAggregator.GetEvent<UpdateGoodsCacheEvent>().Publish(true);
            });
            this.CommonSettingsCommand = new RelayCommand(OnCommonSettingsCommand);

        }

        /// <summary>
        /// Raises the change notification only when the value actually differs, so a repeated check
        /// with the same result causes no refresh.
        /// </summary>
        public Visibility ShowUpgradeNum
        {
            get { return _showUpgradeNum; }
            set
            {
                if (_showUpgradeNum != value)
                {
                    _showUpgradeNum = value;
                    RaisePropertyChangedEvent("ShowUpgradeNum");
                }
            }
        }

        /// <summary>
        /// Unlike ShowUpgradeNum, this raises the notification on every set, even when the value is
        /// unchanged.
        /// </summary>
        public Visibility ShowBackPrinter
        {
            get { return _showBackPrinter; }
            set
            {
                _showBackPrinter = value;
                RaisePropertyChangedEvent("ShowBackPrinter");
            }
        }

        private void DoSnackDeskMark()
        {
            // The LoadRegionView handlers pass a view name and the fixed target ArtMainRegion. The
            // NavigateView handlers below go to SettingsSubRegion instead.
            RegionManage.LoadRegionView("DeskMarkUC", "ArtMainRegion");
        }

        private void DoSellout()
        {
            RegionManage.LoadRegionView("SelloutUC", "ArtMainRegion");
        }

        /// <summary>
        /// 厨单
        /// </summary>
        private void DoKitchenCommand()
        {
            RegionManage.LoadRegionView("KitchenMainUc", "ArtMainRegion");
        }

        /// <summary>
        /// 后台打印机设置
        /// </summary>
        private void DoBackPrinterSetCmd()
        {
            RegionManage.LoadRegionView("PrintSettingsList", "ArtMainRegion");
        }

        /// <summary>
        /// 前台打印机设置
        /// </summary>
        private void DoFrontPrinterSetCmd()
        {
            RegionManage.LoadRegionView("PrintSettingsByTheStageUC", "ArtMainRegion");
        }
        /// <summary>
        /// 标签打印机设置
        /// </summary>
        private void DoTagPrinterSetCmd()
        {
            RegionManage.LoadRegionView("TagPrintSettingsList", "ArtMainRegion");
        }
        /// <summary>
        /// 打印模板配置
        /// </summary>
        private void DoPrintTemplateSetCmd()
        {
            RegionManage.LoadRegionView("PrintSettingsByPrintTemplateUC", "ArtMainRegion");
        }
        /// <summary>
        /// 打印顺序设置
        /// </summary>
        private void DoPrintSequenceSetCmd()
        {
            RegionManage.LoadRegionView("PrintSequenceSetUC", "ArtMainRegion");
        }
        /// <summary>
        /// 钱箱设置
        /// </summary>
        private void DoDCBSettingsCommand()
        {
            RegionManage.LoadRegionView("DCBSettingsUC", "ArtMainRegion");
        }
        /// <summary>
        /// 客显设置
        /// </summary>
        private void DoClientShowAndCashBoxCmd()
        {
            // Loads OtherSettingsUC into ArtMainRegion, while OtherCommand navigates the same view
            // name into SettingsSubRegion.
            RegionManage.LoadRegionView("OtherSettingsUC", "ArtMainRegion");
        }
        /// <summary>
        /// 电子秤设置
        /// </summary>
        private void DoEScaleCmd()
        {
            RegionManage.LoadRegionView("EScaleUC", "ArtMainRegion");
        }
        /// <summary>
        /// 视频录制
        /// </summary>
        private void DoLaidianbaoCmd()
        {
            RegionManage.LoadRegionView("LaidianbaoUC", "ArtMainRegion");
        }
        /// <summary>
        /// 备份还原
        /// </summary>
        private void DoLocalSaleInfoCmd()
        {
            RegionManage.LoadRegionView("OperateSetUC", "ArtMainRegion");
        }
        /// <summary>
        /// 菜品图标显示设置
        /// </summary>
        private void DoDishesIconsSetCmd()
        {
            RegionManage.LoadRegionView("FunctionOptionSettingsUC", "ArtMainRegion");
        }

        private void DoLogsCmd()
        {
            RegionManage.LoadRegionView("LogsUC", "ArtMainRegion");
        }
        /// <summary>
        /// 帮助
        /// </summary>
        private void DoShowHelpCommand()
        {
            RegionManage.LoadRegionView("HelpView", "ArtMainRegion");
        }
        /// <summary>
        /// 软件升级
        /// </summary>
        private void DoUpgradeCmd()
        {
            // Goes to the same view as the common settings command: CommonSettingView, which opens
            // the upgrade notes PDF when it loads.
            NavigateView("CommonSettingView");
        }
        /// <summary>
        /// DoSyncData
        /// </summary>
        public void DoSyncData()
        {
            // Public, unlike the other handlers, so it can also be called directly as well as
            // through SyncDataCommand.
            RegionManage.LoadRegionView("DataSyncView", "ArtMainRegion");
        }

        /// <summary>
        /// 一键退出登录
        /// </summary>
        private void DoClearLoginDataCmd()
        {
            // Dispatcher.Invoke runs the body synchronously on the dispatcher thread. The
            // confirmation dialog therefore always appears on the UI thread, and the caller waits
            // until the user answers.
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {
                string verifyOperatorStr = "确定要重新登录吗？";
                var result = new MessageBoxService().Show(verifyOperatorStr, "提示", MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    // Resets the login flag on every user row tied to this device's GUID. The GUID
                    // is passed as a parameter, not spliced into the SQL text.
                    string updateSql = "update user set is_login=0 where device_sid=@deviceSid;";
                    MySqlHelper.ExecuteNonQuery(updateSql,
                        new MySql.Data.MySqlClient.MySqlParameter("@deviceSid", ConfigManager.Instance.Config.GUID));
                    // The restart message is published without checking the affected-row count, so
                    // it goes out even if no row matched. Choosing No does nothing.
                    this._eventAggregator.GetEvent<WpfClientMessageEvent>()
                    .Publish(new WpfClientMessageEventArg("RestartApplication"));
                }
            }));
        }
        /// <summary>
        /// 重新登录（重启）
        /// </summary>
        private void DoReLoginCommand()
        {
            // This handler and DoCloseProcessCommand send the same event name, CloseSystemEvent.
            // Only MessageData, restart here and shutdown there, tells the receiver which one to
            // do.
            this._eventAggregator.GetEvent<WpfClientMessageEvent>()
            .Publish(new WpfClientMessageEventArg("CloseSystemEvent") { MessageData = "restart" });
        }

        /// <summary>
        /// 退出系统命令
        /// </summary>
        private void DoCloseProcessCommand()
        {
            this._eventAggregator.GetEvent<WpfClientMessageEvent>()
            .Publish(new WpfClientMessageEventArg("CloseSystemEvent") { MessageData = "shutdown" });
        }

        private void DoOtherCommand()
        {
            NavigateView("OtherSettingsUC");
        }

        private void DoFunctionOptionCommand()
        {
            NavigateView("FunctionOptionSettingsUC");
        }

        private void DoPosSettingsCommand()
        {
            NavigateView("PosSettingsUC");
        }

        /// <summary>
        /// Builds a relative URI from the view name, for example PosSettingsUC becomes
        /// /PosSettingsUC, and asks Prism to navigate SettingsSubRegion to it. The name must match
        /// the one the target view is exported under, as CommonSettingView is.
        /// </summary>
        private void NavigateView(string viewName)
        {
            var uri = new Uri(string.Format("/{0}", viewName), UriKind.RelativeOrAbsolute);
            this.regionManager.RequestNavigate("SettingsSubRegion", uri);
        }

        //常规设置
        private void OnCommonSettingsCommand()
        {
            // Same target as DoUpgradeCmd.
            NavigateView("CommonSettingView");
        }
    }
}
