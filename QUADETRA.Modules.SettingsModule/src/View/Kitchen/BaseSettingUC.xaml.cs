/*
 * Kitchen base-settings view that MEF creates fresh for each import, with the imported view model
 * stored as its DataContext. Each time the control loads, GetDetail is called on the view model
 * directly inside the Loaded handler.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using WpfClient.Modules.SettingsModule.ViewModel.Kitchen;

namespace WpfClient.Modules.SettingsModule.View.Kitchen
{
    /// <summary>
    /// BaseSettingUC.xaml 的交互逻辑
    /// </summary>
    [Export("BaseSettingUC", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class BaseSettingUC : UserControl
    {
        [Import]
        public BaseSettingViewModel DataSource
        {
            get { return DataContext as BaseSettingViewModel; }
            set { DataContext = value; }
        }


        public BaseSettingUC()
        {
            InitializeComponent();
            Loaded += BaseSettingUC_Loaded;
        }

        private void BaseSettingUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs synchronously during Loaded and fails if DataContext does not hold the view
            // model.
            DataSource.GetDetail();
        }
    }
}
