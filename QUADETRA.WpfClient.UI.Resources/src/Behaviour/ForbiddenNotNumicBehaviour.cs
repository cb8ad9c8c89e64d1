/*
 * Restricts a TextBox to numeric input in three stages. KeyDown lets through only digits, the
 * decimal point, minus, Tab and Enter. PreviewTextInput blocks input whose resulting integer would
 * exceed MaxValue. TextChanged reverts a change that leaves a non-number, a value above MaxValue,
 * or more decimals than MaxDecimalNum. MaxValue defaults to int.MaxValue, and MaxDecimalNum
 * defaults to -1, which turns the decimal check off.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace WpfClient.UI.Resources.Behaviour
{
    public class ForbiddenNotNumicBehaviour : Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.KeyDown += new System.Windows.Input.KeyEventHandler(AssociatedObject_KeyDown);
            this.AssociatedObject.TextChanged += new System.Windows.Controls.TextChangedEventHandler(AssociatedObject_TextChanged);
            this.AssociatedObject.PreviewTextInput += new TextCompositionEventHandler(AssociatedObject_PreviewTextInput);
        }

        /// <summary>
        /// This predicts the text by putting the input in place of the selection at the caret;
        /// with MaxValue 100 and "12", typing "3" at the end gives 123 and is blocked.
        /// </summary>
        void AssociatedObject_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox txt=sender as TextBox;

            if (txt!=null)
            {
                string newText = txt.Text.Remove(txt.SelectionStart, txt.SelectionLength).Insert(txt.SelectionStart, e.Text);
                int tempValue = 0;
                // Text that does not parse as an int, such as one with a decimal point or a lone
                // minus, passes here and is left to TextChanged.
                if (int.TryParse(newText, out tempValue))
                {
                    if (tempValue > this.MaxValue)
                    {
                        e.Handled = true;
                    }
                }
            }
        }
        #region 依赖属性

        /// <summary>
        /// 最大小数位数
        /// </summary>
        /// 
        public static readonly DependencyProperty MaxDecimalNumProperty = DependencyProperty.Register("MaxDecimalNum", typeof(Int32), typeof(ForbiddenNotNumicBehaviour), new PropertyMetadata(-1, null));
        ///// <summary>
        ///// 最大值
        ///// </summary>
        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register("MaxValue", typeof(Int32), typeof(ForbiddenNotNumicBehaviour), new PropertyMetadata(int.MaxValue, null));
     
        /// <summary>
        /// 最大小数位数
        /// </summary>
        public Int32 MaxDecimalNum
        {
            get
            {
                return (Int32)GetValue(MaxDecimalNumProperty);
            }
            set
            {
                SetValue(MaxDecimalNumProperty, value);
            }
        }
        /// <summary>
        /// 最大值
        /// </summary>
        public Int32 MaxValue
        {
            get
            {
                return (Int32)GetValue(MaxValueProperty);
            }
            set
            {
                SetValue(MaxValueProperty, value);
            }
        }
        #endregion
        private void AssociatedObject_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            TextBox txt = sender as TextBox;
            if (txt == null) return;
            // Enter is always let through before any other check.
            if (e.Key == Key.Return) { e.Handled = false; return; }

            // Numpad keys. A second '.' or '-' is refused when the text already contains one
            // anywhere, regardless of caret position.
            if ((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || e.Key == Key.Decimal||e.Key.ToString()=="Tab" || e.Key == Key.Subtract)
            {
                if ((txt.Text.Contains(".") && e.Key == Key.Decimal) || (txt.Text.Contains("-") && e.Key == Key.Subtract))
                {
                    e.Handled = true;
                    return;
                }
                e.Handled = false;

            }
            else if ((e.Key >= Key.D0 && e.Key <= Key.D9 || (e.Key == Key.OemPeriod || 
                e.Key == Key.OemMinus || e.Key==Key.Subtract) )
                && e.KeyboardDevice.Modifiers != ModifierKeys.Shift)
            {
                if ((txt.Text.Contains(".") && e.Key == Key.OemPeriod)
                    || (txt.Text.Contains("-") && e.Key == Key.OemMinus)
                    || e.Key==Key.Subtract)
                {
                    e.Handled = true;
                    return;
                }
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        private void AssociatedObject_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // A lone minus is kept as typed so a negative number can be started. It would fail the
            // parse below and be removed.
            if (this.AssociatedObject.Text == "-")
            {
                e.Handled = true;
                return;
            }
            TextBox txt = sender as TextBox;
            if (txt == null) return;
            // Only the first change of the event is examined.
            TextChange[] changes = new TextChange[e.Changes.Count];
            e.Changes.CopyTo(changes, 0);
            int offset = changes[0].Offset;
            // Nothing to check when the first change neither adds nor removes text.
            if (changes[0].AddedLength <= 0 && !(changes[0].RemovedLength > 0)) return;

            double result = 0;

            // Added text that leaves a non-number is cut out at its offset, and the caret is
            // placed there. For example, typing 'a' after '12' gives '12a', which reverts to '12'.
            // A deletion that leaves a non-number is kept.
            if (!double.TryParse(txt.Text, out result)&&changes[0].AddedLength > 0)
            {
                txt.Text = txt.Text.Remove(offset, changes[0].AddedLength);
                txt.Select(offset, 0);return;
            }
            // For a value above MaxValue, added text is removed. If the change replaced the whole
            // text (offset 0 and all of it new), only the last character is dropped. A deletion
            // that leaves too large a value resets the text to MaxValue: removing the '.' from
            // '9.99' with MaxValue 100 gives 999, which becomes 100.
            if(result>MaxValue)
            {
                if (changes[0].AddedLength > 0)
                {
                    var len = txt.Text.Length;
                    if (offset==0&&len==changes[0].AddedLength &&  len> 0)
                    {
                        txt.SetValue(TextBox.TextProperty,txt.Text.Remove(len-1,1));
                    }
                    else
                    {
                        txt.Text = txt.Text.Remove(offset, changes[0].AddedLength);
                        txt.Select(offset, 0);
                    }
                   
                }
                else
                {
                    txt.Text = MaxValue.ToString();
                    txt.Select(0, 0);
                }
                return;
            }
            if (MaxDecimalNum != -1)
            {
                // With MaxDecimalNum 2 the pattern becomes ^\d+\.\d{3,}$. So '1.234' matches and
                // the added text is removed, while '1.23' is kept.
                string regStr = String.Format(@"^\d+\.\d{0}{2},{1}$", "{", "}", MaxDecimalNum + 1);
                if (Regex.IsMatch(txt.Text, regStr))
                {
                    txt.Text = txt.Text.Remove(offset, changes[0].AddedLength);
                    txt.Select(offset, 0);
                }
            }

        }
    }
}
