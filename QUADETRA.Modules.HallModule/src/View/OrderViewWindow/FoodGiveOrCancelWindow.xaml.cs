/*
 * Hosts the give-or-cancel window: MEF injects its view model through a write-only property that
 * stores it as the data context, and each import gets a new instance.
 */
using System.Windows.Controls;

namespace WpfClient.Modules.HallModule.View.OrderViewWindow
{
    using System.ComponentModel.Composition;
    using WpfClient.Modules.HallModule.ViewModel.OrderViewWindow;

    /// <summary>
    /// FoodGiveOrCancelWindow.xaml 的交互逻辑
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared), Export("FoodGiveOrCancelWindow", typeof(object))]
    public partial class FoodGiveOrCancelWindow
    {
        [Import]
        public FoodGiveOrCancelViewModel DataSource
        {
            set { DataContext = value; }
        }

        public FoodGiveOrCancelWindow()
        {
            InitializeComponent();
        }
    }
}
