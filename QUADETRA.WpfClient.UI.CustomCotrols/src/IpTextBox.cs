using System.Windows.Controls;
using System.Windows.Input;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    /// <summary>
    /// IP 地址控件的一段输入框：只收 0-255 的数字，输满三位或按“.”跳到右边一段，空时退格或左右方向键跳到相邻一段
    /// </summary>
    public class IpTextBox : TextBox
    {
        private IpTextBox _left;
        private IpTextBox _right;

        public IpTextBox()
        {
            MaxLength = 3;
            MinWidth = 36;
            InputMethod.SetIsInputMethodEnabled(this, false);
        }

        /// <summary>
        /// 设置左右相邻的输入框，没有时传 null
        /// </summary>
        public void SetLeftAndRightTextBox(IpTextBox left, IpTextBox right)
        {
            _left = left;
            _right = right;
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (e.Text == ".")
            {
                e.Handled = true;
                if (Text.Length > 0) MoveTo(_right, true);
                return;
            }
            string next = Text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, e.Text);
            int value;
            if (!int.TryParse(next, out value) || value > 255 || next.Length > 3)
            {
                e.Handled = true;
                return;
            }
            base.OnPreviewTextInput(e);
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (Text.Length == 3 && IsKeyboardFocused)
            {
                MoveTo(_right, true);
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Back && Text.Length == 0 || e.Key == Key.Left && CaretIndex == 0)
            {
                e.Handled = MoveTo(_left, false);
            }
            else if (e.Key == Key.Right && CaretIndex == Text.Length)
            {
                e.Handled = MoveTo(_right, true);
            }
            else if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
            base.OnPreviewKeyDown(e);
        }

        private static bool MoveTo(IpTextBox target, bool toStart)
        {
            if (target == null) return false;
            target.Focus();
            target.CaretIndex = toStart ? 0 : target.Text.Length;
            if (toStart) target.SelectAll();
            return true;
        }
    }
}
