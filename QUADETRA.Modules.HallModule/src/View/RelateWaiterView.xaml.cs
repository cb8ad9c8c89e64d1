/*
 * Dialog window for entering a waiter, with Escape closing it and Enter running the view model's
 * EnsureCommand.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WpfClient.Modules.HallModule.ViewModel;
using LorveZo.WpfClient.UI.CustomCotrols;

namespace WpfClient.Modules.HallModule.View
{
    /// <summary>
    /// RelateWaiterView.xaml 的交互逻辑
    /// </summary>
    [Export("RelateWaiterView",typeof(Window)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class RelateWaiterView : Window
    {
        public RelateWaiterView()
        {
            InitializeComponent();
            Loaded += (sender, args) =>
            {
                TxtWaiter.Focus();
                // Text present at load stays selected for overwriting; the clear-on-focus handler
                // is attached only after this first focus, so it does not wipe that text.
                TxtWaiter.SelectAll();
                this.TxtWaiter.GotFocus +=new RoutedEventHandler(jcNum_GotFocus);
            };
        }

        void jcNum_GotFocus(object sender, RoutedEventArgs e)
        {
            // Every later return of focus to the box empties it.
            TxtWaiter.Text = "";
        }

        void EscKeyAction(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        void EnterKeyAction(object sender, ExecutedRoutedEventArgs e)
        {
            var vm = DataContext as RelateWaiterViewModel;
            if (vm == null) return;
            // Does nothing when DataContext is not a RelateWaiterViewModel.
            vm.EnsureCommand.Execute(null);
        }

    }
}
