/*
 * Constrains the two numeric inputs of the history-food window as the user types: WEIGHT and
 * TPRICE each check their text, then cut an overlong integer part, trim extra decimals or reset to
 * "0", and put the caret at the end. Each rewrite of Text raises TextChanged again, so the
 * corrected text goes through the same handler once more. Loading, keypad results of "0" and
 * radio-button changes all queue SelectAll on cc.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using WpfClient.Modules.HallModule.ViewModel.OrderViewWindow;
using LorveZo.Tool.Common;

namespace WpfClient.Modules.HallModule.View.OrderViewWindow
{
    using LorveZo.WpfClient.UI.CustomCotrols;

    /// <summary>
    /// OprationHistoryFoodWindow.xaml 的交互逻辑
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared), Export("OprationHistoryFoodWindow", typeof(object))]
    public partial class OprationHistoryFoodWindow
    {
        /// <summary>
        /// MEF supplies the view model, stored as DataContext for the XAML bindings; the getter
        /// yields null for any other DataContext.
        /// </summary>
        [Import]
        public OprationHistoryFoodViewModel DataSource
        {
            set { DataContext = value; }
            get { return DataContext as OprationHistoryFoodViewModel; }
        }
        public OprationHistoryFoodWindow()
        {
            InitializeComponent();

            // Queued through the dispatcher so SelectAll runs after the Loaded event completes.
            Loaded += (sender, args) => Dispatcher.BeginInvoke(new Action(() => cc.SelectAll()));
        }

        /// <summary>
        /// Keeps WEIGHT within four integer digits and three decimals; e.g. "123456" becomes
        /// "1234" and "1.23456" becomes "1.234".
        /// </summary>
        private void WEIGHT_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!ValidationHelper.ValidateNumber(WEIGHT.Text, 4, 3))
            {
                // Text that is not a number, such as an empty box or a lone "-", is left for the
                // user to finish.
                double weight;
                if (!Double.TryParse(WEIGHT.Text, out weight))
                {
                    // Leaving Handled false lets the event keep routing with the text untouched.
                    e.Handled = false;
                }
                else if (weight >= 10000)
                {
                    // Example: "123456.7" parses to 123456.7, so the integer part "123456" is cut
                    // to "1234" and the result is "1234.7".
                    string[] da = WEIGHT.Text.Split('.');
                    // Keeps only the first four integer digits; the decimal part is appended
                    // unchanged.
                    string str = da[0].Substring(0, 4);
                    if (da.Length > 1)
                        str = str + "." + da[1];
                    WEIGHT.Text = str;
                    // Assigning Text puts the caret at the start, so it is moved past the last
                    // character to let typing continue at the end.
                    WEIGHT.Select(str.Length, 0);
                    e.Handled = true;
                }
                else if (ValidationHelper.ValidateNumber(WEIGHT.Text, 4))
                {
                    e.Handled = true;
                    string[] da = WEIGHT.Text.Split('.');
                    string str = da[0] + "." + da[1].Substring(0, 3);
                    WEIGHT.Text = str;
                    WEIGHT.Select(str.Length, 0);
                }
                else
                {
                    // Any other parsed value that fails both checks is replaced with "0", with the
                    // caret after it.
                    e.Handled = true;
                    WEIGHT.Text = "0";
                    WEIGHT.Select(1, 0);
                }
            }
            else
            {
                e.Handled = false;
            }
        }

        private void TPRICE_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same scheme as WEIGHT with five integer digits and two decimals: from 100000 upward
            // "123456.78" becomes "12345.78", and the decimal branch turns "9.999" into "9.99".
            if (!ValidationHelper.ValidateNumber(TPRICE.Text, 5, 2))
            {
                double price;
                if (!Double.TryParse(TPRICE.Text, out price))
                {
                    e.Handled = false;
                }
                else if (price >= 100000)
                {
                    string[] da = TPRICE.Text.Split('.');
                    // Trims to five integer digits when the value reaches 100000.
                    string str = da[0].Substring(0, 5);
                    if (da.Length > 1)
                        str = str + "." + da[1];
                    TPRICE.Text = str;
                    TPRICE.Select(str.Length, 0);
                    e.Handled = true;
                }
                else if (ValidationHelper.ValidateNumber(TPRICE.Text, 5))
                {
                    e.Handled = true;
                    string[] da = TPRICE.Text.Split('.');
                    string str = da[0] + "." + da[1].Substring(0, 2);
                    TPRICE.Text = str;
                    TPRICE.Select(str.Length, 0);
                }
                else
                {
                    e.Handled = true;
                    TPRICE.Text = "0";
                    TPRICE.Select(1, 0);
                }
            }
            else
            {
                e.Handled = false;
            }
        }
        private void figure_OnValueChanged(object sender, RoutedEventArgs e)
        {
            var e1 = e as FigureMathKeyBoardEventArgs;
            if (null != e1)
            {
                // A keypad result of "0" queues SelectAll on cc again.
                if (e1.RetNumber == "0")
                {
                    Dispatcher.BeginInvoke(new Action(() => cc.SelectAll()));
                }
            }
        }
        private void radioButton_Checked(object sender, RoutedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() => cc.SelectAll()));
        }
    }
}
