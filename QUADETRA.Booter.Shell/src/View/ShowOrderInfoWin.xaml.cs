/*
 * Order-info entry window. On load it focuses and selects the number box and wires the view
 * model's event aggregator. A bound Enter command moves from the number box to the waiter box,
 * then confirms through EnsureCommand.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using LorveZo.WpfClient.Booter.Shell.ViewModel;

namespace LorveZo.WpfClient.Booter.Shell.View
{
    /// <summary>
    /// Interaction logic for ShowOrderInfoWin.xaml
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ShowOrderInfoWin
    {
        [Import]
        public ShowOrderInfoWinViewModel DataSource
        {
            get { return DataContext as ShowOrderInfoWinViewModel; }
            set { DataContext = value; }
        }

        public ShowOrderInfoWin()
        {
            InitializeComponent();
            // Both Loaded handlers run in the order added, so the number box gets focus before the
            // view model is wired.
            Loaded += (sender, args) => { TxtNum.Focus(); TxtNum.SelectAll(); };
            Loaded += ShowOrderInfoWin_Loaded;
        }


        void ShowOrderInfoWin_Loaded(object sender, RoutedEventArgs e)
        {
            DataSource.InitEventAggregator();
        }

        //回车自动跳格到下个输入框中
        private void OrderInfoEnterKey(object sender, ExecutedRoutedEventArgs e)
        {
            // Enter in the number box moves focus to the waiter box and selects its text. Enter
            // anywhere else, including with neither box focused, runs EnsureCommand.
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
