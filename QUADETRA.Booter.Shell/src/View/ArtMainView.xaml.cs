/*
 * Main workspace view, shared once under the name ArtMainView. When MEF injects the view model,
 * the header shows the product name, version and merchant number, and a background start of the
 * DCB device is queued. The user name is filled in on each Loaded event. Toolbar items run their
 * commands when checked, and the on-screen keyboard checkbox is locked for a short time after each
 * use.
 */
namespace LorveZo.WpfClient.Booter.Shell.View
{
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using LorveZo.WpfClient.Booter.Shell.ViewModel;
using System.Windows.Threading;
using LorveZo.Tool.Config;
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using LorveZo.Tool.Common;
	/// <summary>
	/// ArtMainView.xaml 的交互逻辑
	/// </summary>
[Export("ArtMainView", typeof(object)), PartCreationPolicy(CreationPolicy.Shared)]
	public partial class ArtMainView : UserControl
	{
        [Import]
        ArtMainViewModel DataSource
        {
            get
            {
                return this.DataContext as ArtMainViewModel;
            }
            set
            {
                this.DataContext = value;
                // These header fields are set on injection rather than through bindings, so they
                // reflect the values at composition time.
                TxtSystemName.Text = BackStageProcess.BackStageService.SystemConfig.CurrentConfig.ProductName;
                TxtAppVersion.Text = string.Format("{0}(内核{1})", LorveZo.Tool.Config.SystemValue.AppVersion, LorveZo.Tool.Config.SystemValue.PhpVersion);
                TxtMasterId.Text = string.Format("商户号:{0}", LorveZo.Tool.Config.SystemValue.MasterId);
                // The device start runs after the header is filled in, and it is queued, not run
                // inline.
                StartDCB();
            }
        }
		public ArtMainView()
		{
			this.InitializeComponent();
            // Loaded can fire again when the view is re-attached, so the name is refreshed each
            // time.
            Loaded += (object sender, RoutedEventArgs args) => 
            {
                TxtUserName.Text = SystemValue.RealName;
            };
		}
        private void StartDCB()
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                new Action(() =>
                {
                    // The DCB starts only when auto-start is on and a port is configured, and it
                    // starts on that port with the main window handle.
                    if (ConfigManager.Instance.Config.HardwarePort.DCBAutoStart
                        && !string.IsNullOrEmpty(ConfigManager.Instance.Config.HardwarePort.DCBPort))
                    {
                        MiviDor.DCB.DCBHandler.Instance.InitDCB(ConfigManager.Instance.Config.HardwarePort.DCBPort);
                        MiviDor.DCB.DCBHandler.Instance.StartWX(SystemValue.MainHandle);
                    }
                }));
        }

        /// <summary>
        /// 菜单项被选中（点击或视图模型设置 IsChecked）时执行该项的命令
        /// </summary>
        private void RibbonToolbarItem_OnChecked(object sender, RoutedEventArgs e)
        {
            ((RibbonToolbarItemModel)((FrameworkElement)sender).DataContext).Command.Execute(null);
        }

        private void CbxEnableOsk_OnClick(object sender, RoutedEventArgs e)
        {
            // Observable.Start runs this on the thread pool, which posts the UI work to the
            // dispatcher. Delay then holds the completion for three seconds before the checkbox is
            // re-enabled, which stops repeated clicks from reopening the keyboard.
            Observable.Start(() => 
            {
                this.Dispatcher.BeginInvoke(new Action(() => 
                {
                    try
                    {
                        CbxEnableOsk.IsEnabled = false;
                        YNWmTouchDevice.OnScreenKeyboard.Show();
                        DataSource.WBFocus();
                    }
                    catch(Exception ex)
                    {
                        LorveZo.Tool.TraceManager.SysLogsManager.Instance.AddLogs(string.Format("CbxEnableOsk_OnClick: {0},Source:{1},StackTrace:{2}", ex.Message, ex.Source, ex.StackTrace));
                    }
                }));
            }).Delay(TimeSpan.FromSeconds(3)).Subscribe(p => 
            {
                // Control properties must be set on the UI thread, so re-enabling the checkbox is
                // posted back to the dispatcher.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    CbxEnableOsk.IsEnabled = true;
                }));
            });
        }
	}
}
