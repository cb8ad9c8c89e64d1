/*
 * Backs the upgrade page of the general settings. Local versions are read straight from
 * SystemValue. The cloud versions stay null until Init's asynchronous request returns and sets
 * them, and each setter notifies the view. RestartCommand only publishes a close request flagged
 * restart through the event aggregator. Init is not called from the constructor, so the owner must
 * call it.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using LorveZo.Service.Core.Helpers;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;

namespace WpfClient.Modules.SettingsModule.ViewModel.Common
{
    /// <summary>
    /// 软件升级(常规设置)：本地与云端版本，重启后安装已下载的升级包
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class CommonSettingsViewModel : ScViewModelBase
    {
        private readonly IEventAggregator _eventAggregator;
        private string _newWpfVersion;
        private string _newPhpVersion;

        [ImportingConstructor]
        public CommonSettingsViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            // Publishes a CloseSystemEvent message with MessageData restart; nothing in this class
            // closes or installs anything.
            RestartCommand = new RelayCommand(() => _eventAggregator.GetEvent<WpfClientMessageEvent>()
                .Publish(new WpfClientMessageEventArg("CloseSystemEvent") { MessageData = "restart" }));
        }

        /// <summary>
        /// 重启安装升级Command
        /// </summary>
        public ICommand RestartCommand { get; set; }

        /// <summary>
        /// 本地C#客户端版本
        /// </summary>
        public string WpfVersion
        {
            // There is no change notification, so the view shows the value read when it bound.
            get { return SystemValue.AppVersion; }
        }

        /// <summary>
        /// 本地PHP服务版本
        /// </summary>
        public string PhpVersion
        {
            get { return SystemValue.PhpVersion; }
        }

        /// <summary>
        /// 云端C#客户端版本
        /// </summary>
        public string NewWpfVersion
        {
            get { return _newWpfVersion; }
            set
            {
                // Raises PropertyChanged on every assignment, even when the value is unchanged.
                _newWpfVersion = value;
                RaisePropertyChangedEvent("NewWpfVersion");
            }
        }

        /// <summary>
        /// 云端PHP服务版本
        /// </summary>
        public string NewPhpVersion
        {
            get { return _newPhpVersion; }
            set
            {
                _newPhpVersion = value;
                RaisePropertyChangedEvent("NewPhpVersion");
            }
        }

        /// <summary>
        /// 查询云端最新版本
        /// </summary>
        public void Init()
        {
            // The cloud address fills {1} at the front and the GUID fills {0} in the query string,
            // giving cloudIp/rest/CSharpPhp/wpfPhpUpdate?device_sid=guid.
            string updateUrl = string.Format("{1}/rest/CSharpPhp/wpfPhpUpdate?device_sid={0}",
                                 ConfigManager.Instance.Config.GUID, GlobalConfig.Instance.CloudIp);
            HttpBaseHelper.Instance.GetRequestJObjectAsync(updateUrl, "", jObject =>
            {
                UpdateVersionModel serviceModel;
                // A null response, or one that fails the result check, leaves both cloud versions
                // as they were. A missing php or wpf block yields an empty string rather than
                // null.
                if (jObject != null && SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(jObject, out serviceModel))
                {
                    NewPhpVersion = serviceModel.PhpInfo == null ? string.Empty : serviceModel.PhpInfo.Version;
                    NewWpfVersion = serviceModel.WpfInfo == null ? string.Empty : serviceModel.WpfInfo.Version;
                }
            });
        }
    }
}
