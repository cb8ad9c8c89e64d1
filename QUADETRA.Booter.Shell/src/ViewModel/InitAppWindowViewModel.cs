/*
 * View model for the start screen shown before login, created per request through MEF. Its three
 * commands shut down the application, publish a message asking for the server settings window, or
 * prepare a local login. The local path runs in the background: it sets the server address to
 * localhost, reloads URLs and the connection string, saves the config and writes the address to
 * Resources\ip.dat. Success publishes "ShowAppSplashViewMessage", failure only logs, and both
 * clear the waiting flag.
 */
namespace LorveZo.WpfClient.Booter.Shell.ViewModel
{
    using Microsoft.Practices.Prism.Events;
    using System;
    using System.ComponentModel.Composition;
    using LorveZo.Tool.Config;
    using LorveZo.Tool.DataTool;
    using LorveZo.Tool.MefTool;
    using LorveZo.Tool.MefTool.EventDefine;
    using System.Windows.Input;
    using LorveZo.Tool.TraceManager;
    using System.Windows;
    using LorveZo.Tool.Common;
    using System.IO;

    /// <summary>
    /// 启动登陆界面中间界面
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class InitAppWindowViewModel : ScViewModelBase
    {
        /// <summary>
        /// 事件管理器
        /// </summary>
        private readonly IEventAggregator _eventAggregator;


        /// <summary>
        /// 关闭窗口
        /// </summary>
        public ICommand CloseWindowCommand { get; set; }
        /// <summary>
        /// 进入登陆界面
        /// </summary>
        public ICommand LoginViewCommand { get; set; }
        /// <summary>
        /// 修改服务器地址
        /// </summary>
        public ICommand LoginSettingViewCommand { get; set; }

        [ImportingConstructor]
        public InitAppWindowViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;

            this.CloseWindowCommand = new RelayCommand(() =>
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        System.Windows.Application.Current.Shutdown();
                    })); 
                });
            this.LoginViewCommand = new RelayCommand(OnLoginViewCommand);
            this.LoginSettingViewCommand = new RelayCommand(OnLoginSettingViewCommand);
        }

        private void OnLoginSettingViewCommand()
        {
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("DisplayServerSettingsWindow"));
        }

        private void OnLoginViewCommand()
        {
            IsShowWaiting = true;

            // Observable.Start runs the body once on a scheduler thread. Subscribe then receives
            // either the completion value or the exception, and the two handlers do no dispatching
            // of their own.
            System.Reactive.Linq.Observable.Start(() =>
                {
                    SystemValue.IsFirstRun = true;
                    SystemValue.IsMainHost = true;
                    // The address must be set first, because LoadUrl receives it together with the
                    // configured port, and SaveConfig persists it before ip.dat is written.
                    ConfigManager.Instance.Config.Server.Address = "localhost";
                    LorveZo.DataTransportObject.UrlPath.UrlPathInfo.Instance.LoadUrl(ConfigManager.Instance.Config.Server.Address, ConfigManager.Instance.Config.Server.Port);
                    MySqlHelper.ResetConnectionString();
                    ConfigManager.Instance.SaveConfig();

                    string ipPath = Path.Combine(Environment.CurrentDirectory, "Resources", "ip.dat");
                    FileHelper.WriteDatFile(ipPath, ConfigManager.Instance.Config.Server.Address);
                }
                )
                .Subscribe(prop =>
                {
                    IsShowWaiting = false;
                    _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowAppSplashViewMessage"));
                },
                ex =>
                {
                    IsShowWaiting = false;
                    SysLogsManager.Instance.AddError(ex, "本机登录初始化", "");
                });

        }
    }
}
