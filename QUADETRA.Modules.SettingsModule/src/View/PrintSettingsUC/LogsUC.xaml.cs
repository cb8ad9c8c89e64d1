/*
 * Code-behind for the logs view. MEF injects a LogsViewModel as the data context, and each time
 * the control loads it asks that view model to initialise its types.
 */
using System.Windows;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using WpfClient.Modules.SettingsModule.ViewModel.Logs;
using WpfClient.Modules.SettingsModule.Model;

namespace WpfClient.Modules.SettingsModule.View.PrintSettingsUC
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export("LogsUC", typeof(object))]
    public partial class LogsUC : UserControl
    {
        public LogsUC()
        {
            InitializeComponent();
            Loaded += LogsUC_Loaded;
        }

        /// <summary>
        /// Runs on every Loaded event. DataSource must already be imported, because the as-cast in
        /// the getter returns null otherwise.
        /// </summary>
        void LogsUC_Loaded(object sender, RoutedEventArgs e)
        {
            DataSource.InitTypes();
        }

        [Import]
        public LogsViewModel DataSource
        {
            // Yields null if DataContext was replaced by something that is not a LogsViewModel.
            get => this.DataContext as LogsViewModel;
            set => this.DataContext = value;
        }
    }
}
