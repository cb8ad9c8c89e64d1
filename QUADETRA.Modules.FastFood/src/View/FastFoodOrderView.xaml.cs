/*
 * Code-behind for the shared order screen. Keystrokes in the search box are throttled and then
 * either pull focus back to the box or start a food search, while the Enter action adds the
 * current search text as an item. Eighteen-character input is read as a weighing barcode and
 * rewritten as code*weight before it is added. On load the view hands itself to its MEF-imported
 * view model and takes keyboard focus, and it retakes focus on mouse-up and on several keys.
 */
using System.ComponentModel.Composition;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using LorveZo.Tool.MefTool;
using LorveZo.WpfClient.UI.CustomCotrols;
using LorveZo.WpfClient.Transport.ClientService;
using System; 
using LorveZo.SqlServiceHelper.Model;
using WpfClient.Modules.FastFood.ViewModel;

namespace WpfClient.Modules.FastFood.View
{
    /// <summary>
    ///     FastFoodOrderView.xaml 的交互逻辑
    /// </summary>
    [NavigateExport(ViewName = "FastFoodOrderView")]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class FastFoodOrderView : IOrderView, INavigatorView
    {
        public FastFoodOrderView()
        {
            InitializeComponent();
            // Throttle passes a key-up on only after 300 ms with no further key-up, so fast typing
            // triggers one search for the final text; Rx delivers it off the UI thread, which is
            // why SB_PreviewKeyUp marshals back through the Dispatcher.
            Observable.FromEventPattern<KeyEventArgs>(TxtSearchBox, "PreviewKeyUp")
                .Select(x => x.EventArgs)
                .Throttle(TimeSpan.FromMilliseconds(300))
                .Subscribe(SB_PreviewKeyUp);
            Loaded += (sender, args) =>
            {
                SetSearchBoxFocus();
                // Gives the view model this view through IOrderView so it can call back into it.
                DataSource.OrderView = this;
            };
            MouseUp += (s, e) =>
            {
                SetSearchBoxFocus();
            };
        }

        /// <summary>
        /// MEF fills this private property with the view model and the setter stores it as
        /// DataContext, so every later DataSource read is a cast of DataContext.
        /// </summary>
        [Import]
        private FastFoodOrderViewModel DataSource
        {
            get { return DataContext as FastFoodOrderViewModel; }
            set { DataContext = value; }
        }

        private void EnterKeyAction(object sender, RoutedEventArgs e)
        {
            // When the search box is not focused, Enter only brings focus back and adds nothing.
            if (TxtSearchBox.IsFocused)
            {
                //称重判断
                if (TxtSearchBox.Text.Length == 18)
                {
                    // Zero-based characters 2 to 6 give the item code and 7 to 11 the weight, each
                    // with leading zeros removed, so "00123" becomes "123"; an all-zero weight
                    // trims to an empty string, fails TryParse and shows the error message.
                    var subCode = TxtSearchBox.Text.Substring(2, 5).TrimStart('0');
                    var subWeight = TxtSearchBox.Text.Substring(7, 5).TrimStart('0');
                    decimal weight;
                    if (!decimal.TryParse(subWeight, out weight))
                    {
                        HttpBaseHelper.Instance.ShowMessage("条码称重字符串中称重值有误: " + subWeight, "提示");
                        return;
                    }
                    var unitWeight = DataSource.GetWeightByUnit(subCode, weight);
                    // A negative result is treated as no weighed item with this code.
                    if (unitWeight < 0)
                    {
                        HttpBaseHelper.Instance.ShowMessage("该编码的称重商品不存在", "提示");
                        return;
                    }
                    // The box text becomes the code, an asterisk and the converted weight, such as
                    // "123*0.5", which AddFoodBySearchResult then receives.
                    TxtSearchBox.Text = subCode + "*" + unitWeight.ToString();
                }
                DataSource.AddFoodBySearchResult(TxtSearchBox.Text);
            }
            else
            {
                SetSearchBoxFocus();
            }
        }

        private void SB_PreviewKeyUp(KeyEventArgs e)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                // No search runs while the dishes panel is visible.
                if (DataSource.DishesViewVisible == Visibility.Visible)
                    return;

                // Return, Add, Subtract, Multiply, Divide and Escape only refocus the box; any
                // other key searches with the current text, and an empty box is skipped.
                if (!(e.Key != Key.Return 
                    && e.Key != Key.Add 
                    && e.Key != Key.Subtract 
                    && e.Key != Key.Multiply 
                    && e.Key != Key.Divide) 
                    || (e.Key == Key.Escape))
                {
                    SetSearchBoxFocus();
                }
                else
                {
                    if(string.IsNullOrEmpty(TxtSearchBox.Text)) return;
                    DataSource.SearchFood(TxtSearchBox.Text);
                }
            }));
        }

        private void SB_OnGotFocus(object sender, RoutedEventArgs e)
        {
            TxtSearchBox.Text = string.Empty;
        }

        private void CbxEnableOsk_OnClick(object sender, RoutedEventArgs e)
        {
            SetSearchBoxFocus();
            ScreenKeyboardManager.Attach(TxtSearchBox);
        }

        /// <summary>
        /// 获得焦点
        /// </summary>
        public void SetSearchBoxFocus()
        {
            // BeginInvoke queues the focus change at Normal priority, so it takes effect after the
            // current handler finishes rather than inside it.
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                Keyboard.Focus(TxtSearchBox);
            }));
        }

        private void TxtSearchBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A space typed into an empty box is swallowed, so the text never starts with a space.
            if ((sender as TextBox).Text.Length== 0 && e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }
    }
}
