/*
 * Code-behind for the dish print-order view. On load it fetches list details from the imported
 * GoodSortingViewModel right away. It then queues LoadInitDatas on the dispatcher, so that call
 * runs after the current Loaded handling finishes.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using WpfClient.Modules.SettingsModule.ViewModel.Kitchen;

namespace WpfClient.Modules.SettingsModule.View.PrintSettingsUC
{
    /// <summary>
    /// 菜品打印顺序
    /// </summary>
    [Export("PrintSequenceSetUC", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class PrintSequenceSetUC : UserControl
    {
        [Import]
        public GoodSortingViewModel DataSource
        {
            get => this.DataContext as GoodSortingViewModel;
            set => this.DataContext = value;

        }

        public PrintSequenceSetUC()
        {
            InitializeComponent();
            Loaded += GoodSortingUC_Loaded;
        }

        void GoodSortingUC_Loaded(object sender, RoutedEventArgs e)
        {
            DataSource.GetListDetail();

            // BeginInvoke returns immediately, and LoadInitDatas runs later on the UI thread at
            // Normal priority, after GetListDetail has returned and the rest of the load pass is
            // done.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => 
            {
                DataSource.LoadInitDatas();
            })); 
        }
    }
}
