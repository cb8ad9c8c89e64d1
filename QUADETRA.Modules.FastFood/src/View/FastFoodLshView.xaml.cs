/*
 * Code-behind for a serial-number dialog: on load it advances the snack serial number in
 * ConfigManager, shows it as the view model's Lsh and focuses the input box. The box's ChangeFun
 * callback runs the view model's EnsureCommand, and the box is cleared whenever it gains focus.
 */
using System.Windows;
using LorveZo.Tool.Config;
using WpfClient.Modules.FastFood.ViewModel;
using LorveZo.WpfClient.UI.CustomCotrols;

namespace WpfClient.Modules.FastFood.View
{
    /// <summary>
    /// FastFoodLshView.xaml 的交互逻辑
    /// </summary>
    public partial class FastFoodLshView
    {
        public FastFoodLshView()
        {
            InitializeComponent();
            Loaded += (sender, args) =>
            {
                var vm = DataContext as FastFoodLshViewModel;
                if (vm == null) return;
                // Each load advances the shared counter before showing it, so a stored 41 becomes
                // 42 and "42" is displayed; without a FastFoodLshViewModel nothing is advanced.
                ConfigManager.Instance.Config.SnackSerialNum += 1;
                vm.Lsh = ConfigManager.Instance.Config.SnackSerialNum.ToString();
                TxtSerialNum.Focus();
            };

            TxtSerialNum.ChangeFun += s =>
            {
                var vm = DataContext as FastFoodLshViewModel;
                if (vm == null) return;
                vm.EnsureCommand.Execute(null);
            };
        }

        private void TxtSerialNum_GotFocus(object sender, RoutedEventArgs e)
        {
            TxtSerialNum.Text = "";
        }
    }
}
