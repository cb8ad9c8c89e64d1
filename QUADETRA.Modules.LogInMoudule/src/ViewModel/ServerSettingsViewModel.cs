/*
 * Lets the user pick which server the client talks to and then saves or tests that choice. At
 * construction it builds the list of candidate servers: the local machine first, then the probed
 * addresses, then a manual-entry item last. It preselects an entry from ip.dat or the saved
 * config, and the SelectServerIp setter shows or hides the manual address box. Saving validates
 * the address and updates the shared ConfigManager settings, URL paths and MySQL connection
 * string. It then writes ip.dat and publishes string-named WpfClientMessageEvent messages; testing
 * only pings the address.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Diagnostics.Contracts;
using System.IO;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.SysInfoTool;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Business;
using LorveZo.WpfClient.Transport.ClientService;
using MiviDor.Client;

namespace LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel
{
    /// <summary>
    /// NonShared makes MEF create a fresh instance, and so reload the server list, for each import.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ServerSettingsViewModel : ScViewModelBase
    {
        /// <summary>
        /// Publishes the string-named WpfClientMessageEvent messages that close the window or move
        /// on to the splash or login step.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        private string _serverAddress;
        private Visibility _isVisible;

        private IpServerAddress _SelectServerIp;
        private ObservableCollection<IpServerAddress> _ServerList;

        [ImportingConstructor]
        public ServerSettingsViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            TestNetCommand = new RelayCommand(DoTestNetCommand);
            SaveCommand = new RelayCommand(DoSaveCommand);
            CancelCommand = new RelayCommand(DoCancelCommand);

            // Runs in the constructor, so a selection and visibility state already exist when the
            // view binds.
            LoadData();
        }
        private void LoadData()
        {
            // A non-empty ip.dat value takes priority over the configured address. The config
            // value is lowercased, but the file value is used exactly as read.
            var ipPath = Path.Combine(Environment.CurrentDirectory, "Resources", "ip.dat");
            var filevalue = FileHelper.ReadDatFile(ipPath);
            var configValue = ConfigManager.Instance.Config.Server.Address.ToLower();
            var address = string.IsNullOrEmpty(filevalue) ? configValue : filevalue;
            GetServerList();

            if (address.Equals(@"localhost"))
            {
                // Index 0 is always the local-machine entry, because GetServerList inserts it
                // there.
                SelectServerIp = _ServerList[0];
                ServerAddress = string.Empty;

                // Set after SelectServerIp, whose setter has just chosen Collapsed. Hidden
                // overrides that and keeps the box's layout space.
                IsAddressVisible = Visibility.Hidden;
            }
            else
            {
                if (_ServerList != null)
                {
                    // Matches against the config value, not the ip.dat value. If several entries
                    // match, the last match wins.
                    foreach (var t in _ServerList)
                    {
                        if (t.IP == configValue)
                        {
                            SelectServerIp = t;
                        }
                    }

                    // Works only because _SelectServerIp starts null and nothing matched. The
                    // manual-entry item is then selected and the config value is placed in its
                    // text box.
                    if (SelectServerIp == null && _ServerList.Count > 1)
                    {
                        SelectServerIp = _ServerList[_ServerList.Count - 1];
                        ServerAddress = configValue;

                        IsAddressVisible = Visibility.Visible;
                    }
                }
            }
        }

        public string ServerAddress
        {
            get { return _serverAddress; }
            set
            {
                _serverAddress = value;
                RaisePropertyChangedEvent("ServerAddress");
            }
        }

        public Visibility IsAddressVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                RaisePropertyChangedEvent("IsAddressVisible");

            }
        }

        /// <summary>
        /// Every assignment recomputes IsAddressVisible, so code that wants a different visibility
        /// must set it after this property.
        /// </summary>
        public IpServerAddress SelectServerIp
        {
            get { return _SelectServerIp; }
            set
            {
                _SelectServerIp = value;
                if (_SelectServerIp != null && _SelectServerIp.IPType == IpTypeEnum.Custom)
                {
                    IsAddressVisible = Visibility.Visible;
                }
                else
                {
                    IsAddressVisible = Visibility.Collapsed;
                }

                RaisePropertyChangedEvent("SelectServerIp");
            }
        }

        public ObservableCollection<IpServerAddress> ServerList
        {
            get { return _ServerList; }
            set
            {
                _ServerList = value;
                RaisePropertyChangedEvent("ServerList");
            }
        }


        public ICommand SaveCommand
        {
            get;
            set;
        }

        public ICommand CancelCommand
        {
            get;
            set;
        }

        public ICommand TestNetCommand
        {
            get;
            set;
        }

        private bool ProvingAddress(string address)
        {
            return !string.IsNullOrEmpty(address) && Regex.IsMatch(address, @"^(([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])\.){3}([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])$");
        }

        private void DoCancelCommand()
        {
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("CancelServerSettingsWindow"));
        }

        private void DoSaveCommand()
        {
            if (SelectServerIp == null)
            {
                HttpBaseHelper.Instance.ShowMessage("请选择或输入服务器IP地址", "提示");
                return;
            }

            var ip = SelectServerIp.IP;

            // For the manual-entry item, the list's IP is only label text, so the typed address is
            // used instead.
            if (SelectServerIp.IPType == IpTypeEnum.Custom)
            {
                ip = ServerAddress;
            }

            string currentIP = ConfigManager.Instance.Config.Server.Address;
            // The local choice skips ProvingAddress, which would reject "localhost". The restart
            // notice and the clearing of ShowedCategories happen only when switching from another
            // host.
            if (SelectServerIp.IPType == IpTypeEnum.Localhost)
            {
                ConfigManager.Instance.Config.Server.Address = @"localhost";
                SystemValue.IsMainHost = true;
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("CancelServerSettingsWindow"));
                if (!currentIP.Equals(@"localhost"))
                {

                    SysLogsManager.Instance.AddLogs("由从机改为主机,前主机地址：" + currentIP);
                    HttpBaseHelper.Instance.ShowMessage("由从机改为主机，需要重新启动系统", "提示");
                    ConfigManager.Instance.Config.ShowedCategories = "";
                }
            }
            else
            {
                // An invalid address returns here, before any config value is changed or saved.
                if (ProvingAddress(ip))
                {
                    if (ip.ToString() != ConfigManager.Instance.Config.Server.Address)
                    {
                        ConfigManager.Instance.Config.ShowedCategories = "";
                    }

                    SysLogsManager.Instance.AddLogs("设置主机地址为：" + ip);

                    ConfigManager.Instance.Config.Server.Address = ip.ToString();
                    SystemValue.IsMainHost = false;
                    _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("CancelServerSettingsWindow"));

                    // Runs only for a remote host, after the address has been stored.
                    UserManager.Instance.InitEFDB(true);
                }
                else
                {
                    HttpBaseHelper.Instance.ShowMessage("IP地址不正确", "错误提示");

                    return;
                }


            }
            // Both successful branches reach here. URL paths and the connection string are rebuilt
            // from the new address, then the config is saved.
            UrlPathInfo.Instance.LoadUrl(ConfigManager.Instance.Config.Server.Address, ConfigManager.Instance.Config.Server.Port);
            MySqlHelper.ResetConnectionString();
            ConfigManager.Instance.SaveConfig();

            var ipPath = Path.Combine(Environment.CurrentDirectory, "Resources", "ip.dat");
            // Mirrors the address into ip.dat, which LoadData prefers over the config on the next
            // start.
            FileHelper.WriteDatFile(ipPath, ConfigManager.Instance.Config.Server.Address);

            // On a first run, the splash view follows; otherwise, the login mode changes.
            if (BackStageProcess.BackStageService.YnSoftwareRegistryManager.Instance.IsFirstRuning())
            {
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowAppSplashViewMessage"));
            }
            else
            {
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ChangeLoginModeEvent"));
            }
        }

        private void DoTestNetCommand()
        {
            if (SelectServerIp == null)
            {
                HttpBaseHelper.Instance.ShowMessage("请选择或输入服务器IP地址", "提示");
                return;
            }

            var ip = SelectServerIp.IP;

            // An empty manual address is rejected before validation. A non-empty one still has to
            // pass ProvingAddress below.
            if (SelectServerIp.IPType == IpTypeEnum.Custom)
            {
                if (string.IsNullOrEmpty(ServerAddress))
                {
                    HttpBaseHelper.Instance.ShowMessage("请选择或输入服务器IP地址", "提示");
                    return;
                }

                ip = ServerAddress;
            }
            if (ProvingAddress(ip.ToString()))
            {
                using (var pingObj = new Ping())
                {
                    // Waits at most 1000 ms. A null reply or any status other than Success is
                    // reported as a failed test.
                    var reply = pingObj.Send(ip.ToString(), 1000);

                    if (reply == null || reply.Status != IPStatus.Success)
                    {

                        messageBoxService.Show("测试失败", "错误提示");
                    }
                    else
                    {
                        messageBoxService.Show("测试通过", "提示");
                    }
                }
            }
            else
            {
                messageBoxService.Show("IP地址不正确", "错误提示");
            }
        }

        /// <summary>
        /// Assigns the field rather than the ServerList property, so no change notification is
        /// raised. LoadData relies on the local entry being first and the manual-entry item being
        /// last.
        /// </summary>
        private void GetServerList()
        {
            var list = ReceiveProbe.GetAddressList();
            list.Insert(0, new IpServerAddress { IP = SysInfo.GetIPAddressV4(), IPType = IpTypeEnum.Localhost });
            list.Add(new IpServerAddress { IP = "手动输入", IPType = IpTypeEnum.Custom });
            _ServerList = list;
        }
    }
}
