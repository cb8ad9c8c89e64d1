/*
 * Deposit-choice dialog, one per import, with its view model as data context. Event aggregation
 * starts on Loaded, and preview handlers filter what is typed into the recharge-amount box. A
 * keystroke is let through only if it contains digits or dots, the result has at most two decimal
 * places, and the value does not exceed one million.
 */
namespace LorveZo.WpfClient.Booter.Shell.View
{
using System.Linq;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System;
using LorveZo.WpfClient.Booter.Shell.ViewModel;

[Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class EarnestChooseWin : Window
    {
        public EarnestChooseWin()
        {
			this.InitializeComponent();
            Loaded += EarnestChooseWin_Loaded;
        }
        [Import]
        public EarnestChooseWinViewModel DataSource
        {
            get
            {
                return this.DataContext as EarnestChooseWinViewModel;
            }
            set
            {
                this.DataContext = value;
            }
        }
        private void EarnestChooseWin_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscriptions start on Loaded, so the view model is already injected through
            // DataSource.
            this.DataSource.InitEventAggregator();
        }

        #region 输入金额限制
        /// <summary>
        /// Spaces do not raise PreviewTextInput, so they are blocked here.
        /// </summary>
        private void tbxRechargeAmount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
                e.Handled = true;
        }
        private void tbxRechargeAmount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (!isNumberic(e.Text))
            {//输入非法字符
                e.Handled = true;
                return;
            }
            TextBox tbox = e.Source as TextBox;
            // The candidate text is the current text with the input inserted at the caret, and it
            // is checked before the box changes.
            var totalText = tbox.Text.Insert(tbox.CaretIndex, e.Text);
            if (totalText.Contains('.'))
            {
                int dotIndex = totalText.IndexOf('.');
                // The substring starts at the dot and drops the last character, so "12.345" gives
                // ".34" (length 3, rejected) while "12.34" gives ".3" (allowed).
                string decimalText = totalText.Substring(dotIndex, (totalText.Length - 1 - dotIndex));
                if (!string.IsNullOrEmpty(decimalText) && decimalText.Length > 2)
                {//最多两位小数
                    e.Handled = true;
                    return;
                }
            }
            var maxRechargeAmount = 1000000D;
            double dbResult;
            // The limit is exclusive: "1000000" is accepted and "1000001" is rejected.
            if (double.TryParse(totalText, out dbResult) && dbResult > maxRechargeAmount)
            {
                e.Handled = true;
                return;
            }
            e.Handled = false;

        }
        /// <summary>
        /// The result is true only for a non-empty string of digits and dots.
        /// </summary>
        public static bool isNumberic(string _string)
        {
            if (string.IsNullOrEmpty(_string))
                return false;
            foreach (char c in _string)
            {
                if (!Char.IsDigit(c))
                {
                    if (c == '.')
                    {
                        continue;
                    }
                    return false;
                }
            }
            return true;
        }
        #endregion
    }
}
