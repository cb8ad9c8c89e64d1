/*
 * Code-behind for the canteen-mode order printer editor. On load it reads the global
 * SystemValue.IsAddPrinter flag and prepares the imported view model either for adding a new
 * printer or for modifying an existing one, so that flag must be set before the view is shown. Two
 * text links open the same printer-setup help page through the shell.
 */
using System.ComponentModel.Composition;
using System.Diagnostics;
using WpfClient.Modules.SettingsModule.ViewModel.PrintSettings;
using WpfClient.Modules.CommonWindow;
using LorveZo.Tool.Config;

namespace WpfClient.Modules.SettingsModule.View.PrintSettingsUC
{
    /// <summary>
    ///设置打印机--饭堂模式 开单打印机
    /// </summary>
    [Export("PrintSettingsByCookRoomUC", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class PrintSettingsByCookRoomUC
    {
        [Import]
        public PrintSettingsByCookRoomViewModel DataSource
        {
            get { return this.DataContext as PrintSettingsByCookRoomViewModel; }
            set { this.DataContext = value; }
        }

        public PrintSettingsByCookRoomUC()
        {
            InitializeComponent();
            Loaded += PrintSettingsByCookRoomUC_Loaded;
        }

        /// <summary>
        /// The flag is read on every Loaded event, so if this instance is loaded again after the
        /// flag changes, it switches between add and modify mode.
        /// </summary>
        void PrintSettingsByCookRoomUC_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (SystemValue.IsAddPrinter)
            {
                DataSource.InitAddPrinter();
            }
            else
            {
                DataSource.InitModifyPrinter();
            }
        }

        /// <summary>
        /// 打开说明文档
        /// </summary>
        private void TextBlock_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Process.Start( "https://help.example/printer-setup" );
        }

        /// <summary>
        /// 解决问题按钮事件
        /// </summary>
        private void TextBlockIP_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Process.Start( "https://help.example/printer-setup" );
        }
    }
}
