/*
 * Combined-payment panel whose text boxes take numeric amounts, either typed directly or sent by
 * the on-screen KeyBoard control. On load it sets itself as the view model's UnitePayWin. It then
 * focuses and selects the text box that FindSingleVisualChildren returns from customPayItems.
 * Focusing a box makes it the keyboard's target, and SetKeyboardNum writes keyboard values into
 * that target.
 */
namespace WpfClient.Modules.HallModule.View.Checkout
{
    #region

    using System;
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using WpfClient.Modules.HallModule.ViewModel;
    using LorveZo.SqlServiceHelper.Model;
    using LorveZo.Tool.ViewTool;

    #endregion

    /// <summary>
    ///     模式支付界面
    /// </summary>
    [Export("UnitePayUC")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class UnitePayUC : IUnitePayWindow
    {
        public UnitePayUC()
        {
            InitializeComponent();
            Loaded += (sender, args) =>
            {
                DataSource.UnitePayWin = this;
                if (this.customPayItems.HasItems)
                {
                    var txtBox = customPayItems.FindSingleVisualChildren<TextBox>();
                    if (txtBox != null)
                    {
                        txtBox.Focus();
                        txtBox.SelectAll();
                    }
                }
            };
        }

        [Import]
        public CheckOutViewModel DataSource
        {
            get { return this.DataContext as CheckOutViewModel; }
            set { this.DataContext = value; }
        }

        private void UIElement_OnGotFocus(object sender, RoutedEventArgs e)
        {
            var txt = sender as TextBox;

            if (txt == null) return;

            // SetKeyboardNum writes into whichever box was focused last, so focus decides which
            // amount the keyboard edits.
            this.KeyBoard.FigureTextBox = txt;
            txt.SelectAll();
        }

        public void SetKeyboardNum(string num)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // Drops one leading zero unless it starts a decimal: "05" becomes "5", "0.5"
                // stays, "007" becomes "07", and a lone "0" is kept.
                if (num != null && num.Length > 1 && num.StartsWith("0") && !num.StartsWith("0."))
                {
                    num = num.Remove(0, 1);
                }
                this.KeyBoard.RetNumber = num;
                // The box is rewritten only when its text differs, and the caret moves to the end
                // of the new value.
                if (this.KeyBoard.FigureTextBox != null && this.KeyBoard.FigureTextBox.Text != num)
                {
                    this.KeyBoard.FigureTextBox.Text = this.KeyBoard.RetNumber;
                    this.KeyBoard.FigureTextBox.SelectionStart = num.Length;
                }
            }));
        }

        /// <summary>
        /// Branch order decides the result. Add and Return always pass; after that, a box holding
        /// more than 10 characters swallows every other key, including Tab. Minus keys are always
        /// blocked. Keypad digits, Decimal and Tab pass, except a second point. Top-row digits and
        /// period pass only without Shift, again with at most one point. Any other key is
        /// swallowed. For example, with "12.5" in the box, Decimal is blocked.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            var txt = sender as TextBox;
            if (txt == null) return;

            if (e.Key == Key.Add)
            {
            }
            else if (e.Key == Key.Return)
            {
                e.Handled = false;
            }
            else if (txt.Text.Length > 10)
            {
                e.Handled = true;
            }
            else if (e.Key == Key.Subtract || e.Key == Key.OemMinus)
            {
                e.Handled = true;
            }
            else if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9 || e.Key == Key.Decimal || e.Key.ToString() == "Tab" || e.Key == Key.Subtract)
            {
                if (txt.Text.Contains(".") && e.Key == Key.Decimal || (txt.Text.Contains("-") && e.Key == Key.Subtract))
                {
                    e.Handled = true;
                }
                else e.Handled = false;
            }
            else if ((e.Key >= Key.D0 && e.Key <= Key.D9 || e.Key == Key.OemPeriod))
            {
                if (e.KeyboardDevice.Modifiers != ModifierKeys.Shift)
                {
                    if (txt.Text.Contains(".") && e.Key == Key.OemPeriod)
                    {
                        e.Handled = true;
                    }
                    else e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
            else
            {
                e.Handled = true;
            }

        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void TextBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var txt = sender as TextBox;
            if (txt == null) return;
            // Clicking an unfocused box that holds only "0" skips normal caret placement and
            // selects the zero, so the first digit typed replaces it.
            if (txt.Text == "0")
            {
                if (!txt.IsKeyboardFocusWithin)
                {
                    e.Handled = true;
                    txt.Focus();
                    txt.SelectAll();
                }
            }
        }
    }
}
