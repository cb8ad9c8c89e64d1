/*
 * Settings view that MEF creates fresh for each import under the contract name
 * FunctionOptionSettingsUC. The imported view model becomes its DataContext. Each time the control
 * loads, LoadInitDatas is queued on the dispatcher at Normal priority rather than called directly.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;
using WpfClient.Modules.SettingsModule.ViewModel.FunctionOption;
using System.Windows.Threading;

namespace WpfClient.Modules.SettingsModule.View.FunctionOption
{
    /// <summary>
    /// FunctionOptionSettingsUC.xaml 的交互逻辑
    /// </summary>
    [Export("FunctionOptionSettingsUC", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class FunctionOptionSettingsUC : UserControl
    {
        [Import]
        public FunctionOptionSettingsViewModel DataSource
        {
            get { return DataContext as FunctionOptionSettingsViewModel; }
            set { DataContext = value; }
        }

        public FunctionOptionSettingsUC()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(OnLoaded);
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal,(Action) (()=> 
            {
                // Relies on the import having already set DataContext to the view model; if it has
                // not, the getter returns null and this call throws.
                DataSource.LoadInitDatas();
            }));
        }
    }
}
