/*
 * Code-behind for the front-of-house printer settings view. Unlike the NonShared views, it is a
 * shared MEF part, so one instance and its injected view model are reused across imports. One text
 * link opens the setup help page, and a button shows the printer shop window modally.
 */
using System.ComponentModel.Composition;
using System.Diagnostics;
using WpfClient.Modules.SettingsModule.ViewModel.PrintSettings;
using WpfClient.Modules.CommonWindow;

namespace WpfClient.Modules.SettingsModule.View.PrintSettingsUC
{
    /// <summary>
    /// 设置打印机--前厅模式
    /// </summary>
    [Export("PrintSettingsByTheStageUC", typeof(object))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class PrintSettingsByTheStageUC
    {
        public PrintSettingsByTheStageUC()
        {
            InitializeComponent();
        }
        [Import]
        public PrintSettingsByTheStageViewModel DataSource
        {
            set { this.DataContext = value; }
        }

        /// <summary>
        /// 打开说明文档
        /// </summary>
        private void TextBlock_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Process.Start( "https://help.example/printer-setup");
        }
        /// <summary>
        /// 购买打印机
        /// </summary>
        private void btnGoToShop_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // ShowDialog blocks until the shop window closes, and its result is not used.
            var w = new ShowShopWin();
            w.ShowDialog();
        }
    }
}
