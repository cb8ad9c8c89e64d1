/*
 * Kitchen settings host exported with a shared creation policy, so every import of KitchenMainUc
 * receives the same instance and view model. When the control loads, it queues
 * DoShowShowBaseSetCommand on the dispatcher.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using WpfClient.Modules.SettingsModule.ViewModel.Kitchen;

namespace WpfClient.Modules.SettingsModule.View.Kitchen
{
    /// <summary>
    /// KitchenMainUc.xaml 的交互逻辑
    /// </summary>
    [Export("KitchenMainUc", typeof(object))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class KitchenMainUc : UserControl
    {
        [Import]
        public KitchenMainViewModel DataSource
        {
            get { return DataContext as KitchenMainViewModel; }
            set { DataContext = value; }
        }

        public KitchenMainUc()
        {
            InitializeComponent();
            Loaded += PrintSettingsMainUC_Loaded;
        }

        private void PrintSettingsMainUC_Loaded(object sender, RoutedEventArgs e)
        {
            // The delegate is bound to the DataSource present when Loaded runs, and the method
            // executes later on the dispatcher.
            Dispatcher.BeginInvoke(new Action(DataSource.DoShowShowBaseSetCommand));
        }
    }
}
