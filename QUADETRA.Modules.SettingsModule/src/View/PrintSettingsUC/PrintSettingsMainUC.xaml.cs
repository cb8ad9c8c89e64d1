/*
 * Main print settings view, exported as a shared view into the SettingsSubRegion region. Every
 * time it loads, it tells its view model to show the canteen printer list, so each load starts
 * from that list.
 */
using System.ComponentModel.Composition;
using WpfClient.Modules.SettingsModule.ViewModel.PrintSettings;
using WpfClient.Modules.CommonWindow;
using LorveZo.Tool.MefTool;

namespace WpfClient.Modules.SettingsModule.View.PrintSettingsUC
{
    /// <summary>
    /// 打印设置主界面
    /// </summary>
    [PartCreationPolicy( CreationPolicy.Shared )]
    [ViewExport( RegionName = "SettingsSubRegion" )]
    public partial class PrintSettingsMainUC
    {
        [Import]
        public PrintSettingsMainViewModel DataSource
        {
            get { return this.DataContext as PrintSettingsMainViewModel; }
            set { this.DataContext = value; }
        }

        public PrintSettingsMainUC()
        {
            InitializeComponent();
            this.Loaded += (sender, args) => { this.DataSource.DoShowCookRoomSettingsListCommand(); };
        }
    }
}
