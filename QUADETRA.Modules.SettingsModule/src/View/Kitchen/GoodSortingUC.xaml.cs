/*
 * Kitchen goods-sorting view that MEF creates fresh for each import. The imported view model
 * becomes its DataContext, and each Loaded event asks it for the list details.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using WpfClient.Modules.SettingsModule.ViewModel.Kitchen;

namespace WpfClient.Modules.SettingsModule.View.Kitchen
{
    /// <summary>
    /// GoodSortingUC.xaml 的交互逻辑
    /// </summary>
    [Export("GoodSortingUC", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class GoodSortingUC : UserControl
    {
        [Import]
        public GoodSortingViewModel DataSource
        {
            get { return DataContext as GoodSortingViewModel; }
            set { DataContext = value; }
        }

        public GoodSortingUC()
        {
            InitializeComponent();
            Loaded += GoodSortingUC_Loaded;
        }

        void GoodSortingUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Called directly in the handler, so it can run again each time the control is loaded.
            DataSource.GetListDetail();
        }

    }
}
