/*
 * Code-behind for the canteen-mode printer list. It is a shared MEF part, and its view model's
 * LoadInitDatas is called with false on each Loaded event, while the tag printer list passes true
 * to the same view model type.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;
using WpfClient.Modules.SettingsModule.ViewModel.PrintSettings;
using System.Windows.Input;

namespace WpfClient.Modules.SettingsModule.View.PrintSettingsUC
{
    /// <summary>
    /// 打印机设置列表--饭堂模式
    /// </summary>
    [Export("PrintSettingsList", typeof(object))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class PrintSettingsList
    {
        [Import]
        public PrintSettingsListViewModel DataSource
        {
            get { return this.DataContext as PrintSettingsListViewModel; }
            set { this.DataContext = value; }
        }

        public PrintSettingsList()
        {
            InitializeComponent();
            this.Loaded += (sender, args) => { this.DataSource.LoadInitDatas( false ); };
        }

        private void txtMore_MouseDown( object sender, MouseButtonEventArgs e )
        {
            // Opens the popup named moreContent in the XAML; nothing in this code-behind closes
            // it.
            this.moreContent.IsOpen = true;
        }
    }
}
