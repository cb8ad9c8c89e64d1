/*
 * Code-behind for the dine-in ordering screen, which keeps keyboard focus on the search box and
 * turns typing into searches on the view model. Key-up events are throttled so that only the last
 * key within 500 ms is handled. That key is then marshalled to the UI thread, where it decides
 * between refocusing, adding the search result and searching. On load the view registers itself
 * with the view model as its OrderView.
 */
using System;
using System.ComponentModel.Composition;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.WpfClient.UI.CustomCotrols;
using WpfClient.Modules.HallModule.ViewModel;

namespace WpfClient.Modules.HallModule.View
{
    /// <summary>
    /// HallOrderView.xaml 的交互逻辑（堂食点餐，由主窗口以 "HallOrderView" 载入 ArtMainRegion）
    /// </summary>
    [System.ComponentModel.Composition.Export("HallOrderView", typeof(object)), PartCreationPolicy(CreationPolicy.Shared)]
    public partial class HallOrderView : IOrderView
    {
        [Import]
        HallOrderViewModel DataSource
        {
            get { return DataContext as HallOrderViewModel; }
            set { DataContext = value; }
        }

        public HallOrderView()
        {
            InitializeComponent();

            // Throttle drops every key-up that is followed by another within 500 ms and raises the
            // last one on a timer thread, which is why the handler dispatches back to the UI.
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
                if (DataSource.DishesViewVisible == Visibility.Visible) return;
                if (e.Key == Key.Add || e.Key == Key.Subtract || e.Key == Key.Multiply || e.Key == Key.Divide || e.Key == Key.Escape)
                {
                    SetSearchBoxFocus();
                }
                else if (e.Key == Key.Return)
                {
                    DataSource.AddFoodBySearchResult(TxtSearchBox.Text);
                }
                else
                {
                    // Other keys search only when the box has text, so deleting the last character
                    // issues no search.
                    if (string.IsNullOrEmpty(TxtSearchBox.Text)) return;
                    DataSource.SearchFood(TxtSearchBox.Text);
                }
            }));
        }

        private void SB_OnGotFocus(object sender, RoutedEventArgs e)
        {
            // Entering the box clears the previous text, so a fresh search starts each time focus
            // returns.
            TxtSearchBox.Text = string.Empty;
        }

        private void CbxEnableOsk_OnClick(object sender, RoutedEventArgs e)
        {
            SetSearchBoxFocus();
            ScreenKeyboardManager.Attach(TxtSearchBox);
        }

        public void SetSearchBoxFocus()
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                Keyboard.Focus(TxtSearchBox);
            }));
        }

        private void TxtSearchBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A leading space is swallowed so the box never starts with a space; spaces typed
            // after other text pass through.
            if ((sender as TextBox).Text.Length == 0 && e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }
    }
}
