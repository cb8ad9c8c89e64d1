/*
 * Drives Enter-key navigation in the order-info window: loading focuses TxtNum with its text
 * selected, the first Enter moves to TxtWaiter, and the next runs the view model's EnsureCommand.
 * The Shared export means one window instance serves every import.
 */
using System.Windows.Controls;
using System.Windows.Input;
using LorveZo.Tool.MefTool;

namespace WpfClient.Modules.HallModule.View.OrderViewWindow
{
    using System.ComponentModel.Composition;
    using System.Windows;
    using WpfClient.Modules.HallModule.ViewModel.OrderViewWindow;
    
    /// <summary>
    /// OrderInfoWindow.xaml 的交互逻辑
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared), Export("OrderInfoWindow", typeof(object))]
    public partial class OrderInfoWindow
    {
        [Import]
        public OrderInfoViewModel DataSource
        {
            set { DataContext = value; }
            get { return DataContext as OrderInfoViewModel; }
        }

        public OrderInfoWindow()
        {
            InitializeComponent(); 
            Loaded += (sender, args) =>
            {
                TxtNum.Focus();
                TxtNum.SelectAll();
            };
        }

        private void OrderInfoEnterKey(object sender, ExecutedRoutedEventArgs e)
        {
            if (TxtNum.IsFocused)
            {
                TxtWaiter.Focus();
                TxtWaiter.SelectAll();
            }
            else if (TxtWaiter.IsFocused || (!TxtNum.IsFocused && !TxtWaiter.IsFocused))
            {
                DataSource.EnsureCommand.Execute(null);
            }
        }
    }
}
