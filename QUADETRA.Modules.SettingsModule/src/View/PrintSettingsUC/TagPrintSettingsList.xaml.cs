/*
 * Code-behind for the tag printer list. MEF creates a new instance per import, it uses the same
 * view model type as the canteen list, and it passes true to LoadInitDatas on every load.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;
using WpfClient.Modules.SettingsModule.ViewModel.PrintSettings;

namespace WpfClient.Modules.SettingsModule.View.PrintSettingsUC
{
    /// <summary>
    /// 标签打印机设置列表
    /// </summary>
    [Export("TagPrintSettingsList", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class TagPrintSettingsList
    {
        [Import]
        public PrintSettingsListViewModel DataSource
        {
            get { return this.DataContext as PrintSettingsListViewModel; }
            set { this.DataContext = value; }
        }

        public TagPrintSettingsList()
        {
            InitializeComponent();
            // The true argument is the only difference from the canteen list's load call.
            this.Loaded += (sender, args) => { this.DataSource.LoadInitDatas( true ); };
        }

        private void txtMore_MouseDown( object sender, System.Windows.Input.MouseButtonEventArgs e )
        {
            this.moreContent.IsOpen = true;
        }
    }
}
