/*
 * Hosts the DCB settings page. Because the part is NonShared, MEF creates a new instance per
 * request and imports DCBSettingsViewModel, which becomes the DataContext.
 */
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WpfClient.Modules.SettingsModule.ViewModel.DCBSettings;

namespace WpfClient.Modules.SettingsModule.View.DCBSettings
{
    /// <summary>
    /// DCBSettingsUC.xaml 的交互逻辑
    /// </summary>
    [Export("DCBSettingsUC", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class DCBSettingsUC : UserControl
    {
        public DCBSettingsUC()
        {
            InitializeComponent();
        }

        [Import]
        public DCBSettingsViewModel DataSource
        {
            set { DataContext = value; }
            get { return DataContext as DCBSettingsViewModel; }

        }

        private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A URL passed to Process.Start is handed to the shell, which opens it in the default
            // browser. This runs on every mouse button press.
            Process.Start("http://h25.cn/-bA4g");
        }
    }
}
