/*
 * Code-behind for the shared order view that turns keystrokes in the search box into food searches
 * and additions on OrderViewModel. Key-up events pass through a 500 ms throttle, so only the last
 * key of a burst is handled, and that work is sent back to the UI thread because the throttle
 * delivers it on a timer. On load the view hands itself to the view model, which can then call
 * SetSearchBoxFocus.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.Extension;
using LorveZo.Tool.MefTool;
using LorveZo.WpfClient.UI.CustomCotrols;
using WpfClient.Modules.CommonWindow.PagerControl;
using WpfClient.Modules.HallModule.ViewModel;

namespace WpfClient.Modules.HallModule.View
{
    /// <summary>
    /// OrderView.xaml 的交互逻辑
    /// </summary>
    [NavigateExport(ViewName = "OrderView"), PartCreationPolicy(CreationPolicy.Shared)]
    public partial class OrderView : IOrderView, INavigatorView
    {
        [Import]
        OrderViewModel DataSource
        {
            // Returns null when DataContext is not an OrderViewModel, and the handlers below would
            // then fail on first use.
            get { return DataContext as OrderViewModel; }
            set { DataContext = value; }
        }

        public OrderView()
        {
            InitializeComponent();

            // Throttle passes on an event only after 500 ms with no further key-up; typing "abc"
            // quickly yields one search for "abc", not three.
            Observable.FromEventPattern<KeyEventArgs>(TxtSearchBox, "PreviewKeyUp").Select(x => x.EventArgs)
                                              .Throttle(TimeSpan.FromMilliseconds(500))
                                               .Subscribe(SB_PreviewKeyUp);
            Loaded += (sender, args) =>
            {
                SetSearchBoxFocus();
                DataSource.OrderView = this;
            };

        }

        void SB_PreviewKeyUp(KeyEventArgs e)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                // While the dishes view is showing, search keys are ignored.
                if (DataSource.DishesViewVisible == Visibility.Visible) return;
                // Numeric keypad operator keys and Escape only return focus to the search box and
                // trigger no search.
                if (e.Key == Key.Add || e.Key == Key.Subtract || e.Key == Key.Multiply || e.Key == Key.Divide || e.Key==Key.Escape)
                {
                    SetSearchBoxFocus();
                }
                else if (e.Key == Key.Return)
                {
                    // Enter adds a food based on the current search text.
                    DataSource.AddFoodBySearchResult(TxtSearchBox.Text);
                }
                else
                {
                    // Any other key searches with the current text, skipping an empty box.
                    if (string.IsNullOrEmpty(TxtSearchBox.Text)) return;
                    DataSource.SearchFood(TxtSearchBox.Text);
                }
            }));
        }

        private void SB_OnGotFocus(object sender, RoutedEventArgs e)
        {
            // Entering the box always starts a new search from empty text.
            TxtSearchBox.Text = string.Empty;
        }

        private void CbxEnableOsk_OnClick(object sender, RoutedEventArgs e)
        {
            SetSearchBoxFocus();
            ScreenKeyboardManager.Attach(TxtSearchBox);
        }

        public void SetSearchBoxFocus()
        {
            // Deferred through the dispatcher so focus is set after the current event or load
            // handling finishes.
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                Keyboard.Focus(TxtSearchBox);
            }));
        }

        private void TxtSearchBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only a space typed into an empty box is dropped, so leading spaces never start a
            // search term while inner spaces are kept.
            if ((sender as TextBox).Text.Length == 0 && e.Key == Key.Space)//输入的空格过滤掉
            {
                e.Handled = true;
            }
        }
    }
}
