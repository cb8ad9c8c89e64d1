/*
 * A single shared MEF view whose DataContext is the imported SettingMainViewModel; DataSource
 * reads it back as that type and returns null if the context holds anything else.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using WpfClient.Modules.SettingsModule.ViewModel;

namespace WpfClient.Modules.SettingsModule.View
{
    /// <summary>
    /// SettingMainUC.xaml 的交互逻辑
    /// </summary>
    [Export("SettingMainUC", typeof(object))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class SettingMainUC : UserControl
    {
        public SettingMainUC()
        {
            InitializeComponent();
        }

        [Import]
        public SettingMainViewModel DataSource
        {
            get { return DataContext as SettingMainViewModel; }
            set { this.DataContext = value; }
        }
    }
}
