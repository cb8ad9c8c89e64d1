/*
 * Code-behind for the checkout dialog. On load it either proposes a serial number or focuses the
 * cash box, the cash box's ChangeFun callback runs the view model's EnsureCommand, and closing the
 * window calls UIClosed on the view model.
 */
using System.Windows;
using LorveZo.Tool.Config;
using WpfClient.Modules.FastFood.ViewModel;
using LorveZo.WpfClient.UI.CustomCotrols;

namespace WpfClient.Modules.FastFood.View
{
    /// <summary>
    /// MoneyCheckOutView.xaml 的交互逻辑
    /// </summary>
    public partial class MoneyCheckOutView
    {
        public MoneyCheckOutView()
        {
            InitializeComponent();
            Loaded += (sender, args) =>
            {
                var vm = DataContext as MoneyCheckOutViewModel;
                if (vm == null) return;
                if (vm.IsShowSn == Visibility.Visible)
                {
                    var sn = vm.GetSerialNumByOrderId();
                    // A returned "0" means the order has no serial number yet, so the next
                    // configured number is proposed without advancing the counter; a stored 41
                    // shows "42".
                    vm.Lsh = sn == "0" ? (ConfigManager.Instance.Config.SnackSerialNum + 1).ToString() : sn;
                    TxtSerialNum.Focus();
                }
                else
                {
                    TxtCash.Focus();
                }
            };

            TxtCash.ChangeFun += s =>
            {
                var vm = DataContext as MoneyCheckOutViewModel;
                if (vm == null) return;
                vm.EnsureCommand.Execute(null);
            };
            Closed += (s, e) =>
            {
                var vm = DataContext as MoneyCheckOutViewModel;
                if (vm != null)
                {
                    vm.UIClosed();
                }
            };
        }

        private void TxtSerialNum_GotFocus(object sender, RoutedEventArgs e)
        {
            TxtSerialNum.Text = "";
        }
    }
}
