/*
 * Limits a TextBox to non-negative decimal text, with an optional upper bound. PreviewKeyDown
 * first swallows keys outside a fixed set. PreviewTextInput then builds the text as it would look
 * once the typed characters replace the selection, and rejects it if it fails the pattern or
 * exceeds MaxValue.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;


 
namespace WpfClient.UI.Resources.Behaviour
{
    public class DoubleFilterBehavior : Behavior<TextBox>
    {
        /// <summary>
        /// 只允许非负数(可带小数)
        /// </summary>
        static readonly Regex RegexIntegerFilter = new Regex(@"^\d+(\.\d+)?$");

        protected override void OnAttached()
        {
            TextBox textBox = base.AssociatedObject;
            if (textBox != null)
            {
                textBox.PreviewTextInput += new TextCompositionEventHandler(textBox_PreviewTextInput);
                textBox.PreviewKeyDown += new KeyEventHandler(textBox_PreviewKeyDown);
                textBox.TextChanged += new TextChangedEventHandler(textBox_TextChanged);
            }
            base.OnAttached();
        }
        protected override void OnDetaching()
        {
            TextBox textBox = base.AssociatedObject;
            if (textBox != null)
            {
                textBox.PreviewTextInput -= new TextCompositionEventHandler(textBox_PreviewTextInput);
                textBox.PreviewKeyDown -= new KeyEventHandler(textBox_PreviewKeyDown);
            }
            base.OnDetaching();
        }

        /// <summary>
        /// 输入时事件
        /// </summary>

        void textBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var txt = sender as TextBox;
            string currenttext = txt.Text;
            //排除用户输入的是小数点
            if (e.Text == ".")
            {
                //TextBox中已有内容且还没有小数点时,直接允许输入
                if (!string.IsNullOrEmpty(currenttext) && !(currenttext.IndexOf('.') > 0))
                {
                    // The dot is let through unchecked because the pattern needs a digit after it.
                    // With "12" and the caret at the end, "12." would fail and block the dot,
                    // while the next "5" gives "12.5", which passes. This path also skips the
                    // MaxValue check.
                    return;
                }
            }
            // The input is checked as it would stand in place of the selection at the caret.
            currenttext = currenttext.Remove(txt.SelectionStart, txt.SelectionLength).Insert(txt.SelectionStart, e.Text);
            if (!RegexIntegerFilter.IsMatch(currenttext))
            {
                // Marking the input handled keeps the characters out of the box. The method still
                // goes on to the MaxValue check, which can only set the same flag.
                e.Handled = true;
            }
            // 如果值之大于MaxValue
            double newValue = 0;
            // A null MaxValue disables the bound. With MaxValue 100 and text "10", typing "5"
            // gives 105, which is rejected; "100" itself passes because the test is strictly
            // greater.
            if (double.TryParse(currenttext, out newValue) && MaxValue != null)
            {
                if (newValue > MaxValue)
                {
                    e.Handled = true;
                    return;
                }

            }
        }
        /// <summary>
        /// 有些键盘事件不会触发PreviewTextInput事件,比如BackSpace和Space键,
        /// 我们在KeyDown事件中添加对这些特殊按键的处理
        /// </summary>
        void textBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only digits, numpad digits, Decimal, Delete, Back, Tab, arrow, Home and End keys,
            // and OemPeriod while there is no dot get through. Every other key is swallowed.
            if (!((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)
                || e.Key == Key.Tab || e.Key == Key.Left || e.Key == Key.Right
                || e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Home || e.Key == Key.End
                || (e.Key >= Key.D0 && e.Key <= Key.D9)
                || e.Key == Key.Decimal
                || e.Key == Key.Delete
                || e.Key == Key.Back
                || (e.Key == Key.OemPeriod && !(sender as TextBox).Text.Contains("."))))
            {
                // A key handled here produces no text input, so PreviewTextInput never sees it.
                e.Handled = true;
            }
        }

        void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        public double? MaxValue
        {
            get { return (double?)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        public static readonly DependencyProperty MaxValueProperty =
           DependencyProperty.Register("MaxValue", typeof(double?),
           typeof(DoubleFilterBehavior));
    }
}
