/*
 * Splash control exported once under the name AppSplashWindow. MEF injects its view model as the
 * data context, and one button minimizes the application's main window.
 */
namespace LorveZo.WpfClient.Booter.Shell.View
{
    using System;
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using System.Windows.Interop;
    using System.Reactive.Linq;
    using System.Reactive.Concurrency;
    using LorveZo.WpfClient.Booter.Shell.ViewModel;
    [PartCreationPolicy(CreationPolicy.Shared), Export("AppSplashWindow", typeof(object))]
    public partial class AppSplashWindow : UserControl
    {
        public AppSplashWindow()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The view model is imported, and the setter only assigns DataContext, so bindings update
        /// when composition runs.
        /// </summary>
        [Import]
        public LorveZo.WpfClient.Booter.Shell.ViewModel.AppSplashWindowViewModel DataSource
        {
            set
            {
                DataContext = value;
            }
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // The state change is queued on the application dispatcher at Normal priority and runs
            // after the click handler returns.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => System.Windows.Application.Current.MainWindow.WindowState = WindowState.Minimized));
        }
    }
}
