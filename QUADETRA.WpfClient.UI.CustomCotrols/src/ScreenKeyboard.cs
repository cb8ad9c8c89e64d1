using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    /// <summary>
    /// 屏幕键盘：ScreenKeyboardManager 停靠在输入框旁的弹出键盘，按键把字符写入当前有焦点的输入框
    /// </summary>
    public class ScreenKeyboard : Popup
    {
        /// <summary>
        /// Each character becomes one key. Letters are stored lowercase, and IsUpper decides the
        /// case at display and input time.
        /// </summary>
        private static readonly string[] KeyRows = { "1234567890", "qwertyuiop", "asdfghjkl", "zxcvbnm" };

        /// <summary>
        /// 是否大写，按键文字经 KeyDisplayConverter 随之切换大小写
        /// </summary>
        public static readonly DependencyProperty IsUpperProperty =
            DependencyProperty.Register("IsUpper", typeof(bool), typeof(ScreenKeyboard), new PropertyMetadata(false));

        public bool IsUpper
        {
            get { return (bool)GetValue(IsUpperProperty); }
            set { SetValue(IsUpperProperty, value); }
        }

        public ScreenKeyboard()
        {
            Width = 600;
            Height = 220;
            // Placed by HorizontalOffset and VerticalOffset in screen coordinates, so the owner
            // must set them.
            Placement = PlacementMode.Absolute;
            // Stays open on outside clicks and closes only through the close key or by setting
            // IsOpen.
            StaysOpen = true;
            // Neither the popup nor its keys take focus, so Keyboard.FocusedElement stays on the
            // target box.
            Focusable = false;
            var converter = new KeyDisplayConverter();
            var panel = new StackPanel { Background = System.Windows.Media.Brushes.WhiteSmoke };
            foreach (string row in KeyRows)
            {
                var line = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center };
                foreach (char c in row)
                {
                    var key = CreateKey(c.ToString());
                    var binding = new MultiBinding { Converter = converter };
                    binding.Bindings.Add(new Binding { Source = c.ToString() });
                    binding.Bindings.Add(new Binding("IsUpper") { Source = this });
                    key.SetBinding(ContentControl.ContentProperty, binding);
                    // Tag holds the lowercase character. ToUpper leaves digits unchanged.
                    key.Click += (s, e) => Input(IsUpper ? ((string)(s as Button).Tag).ToUpper() : (string)(s as Button).Tag);
                    key.Tag = c.ToString();
                    line.Children.Add(key);
                }
                panel.Children.Add(line);
            }
            var last = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center };
            var caps = CreateKey("Aa");
            caps.Click += (s, e) => IsUpper = !IsUpper;
            var space = CreateKey(" ");
            space.Width = 200;
            space.Click += (s, e) => Input(" ");
            var back = CreateKey("←");
            back.Click += (s, e) => Backspace();
            var close = CreateKey("关闭");
            close.Click += (s, e) => IsOpen = false;
            last.Children.Add(caps);
            last.Children.Add(space);
            last.Children.Add(back);
            last.Children.Add(close);
            panel.Children.Add(last);
            Child = new Border { BorderBrush = System.Windows.Media.Brushes.Gray, BorderThickness = new Thickness(1), Child = panel };
        }

        private static Button CreateKey(string text)
        {
            return new Button { Content = text, MinWidth = 50, Height = 40, Margin = new Thickness(2), Focusable = false };
        }

        /// <summary>
        /// 在有焦点的文本框光标处写入文字
        /// </summary>
        private static void Input(string text)
        {
            // Reads whichever element has keyboard focus. This works only because the keys are not
            // focusable.
            var textBox = Keyboard.FocusedElement as TextBox;
            if (textBox != null)
            {
                // Replaces the selection, and the inserted text becomes the selection. Example:
                // caret 3, input "a" gives selection (3,1), so the caret moves to 4.
                textBox.SelectedText = text;
                textBox.CaretIndex = textBox.SelectionStart + textBox.SelectionLength;
                textBox.SelectionLength = 0;
                return;
            }
            var passwordBox = Keyboard.FocusedElement as PasswordBox;
            if (passwordBox != null)
            {
                // PasswordBox has no public caret, so text is always appended at the end.
                passwordBox.Password += text;
            }
        }

        /// <summary>
        /// 删除选中文字或光标前一个字符
        /// </summary>
        private static void Backspace()
        {
            var textBox = Keyboard.FocusedElement as TextBox;
            if (textBox != null)
            {
                if (textBox.SelectionLength > 0)
                {
                    textBox.SelectedText = string.Empty;
                }
                else if (textBox.CaretIndex > 0)
                {
                    int index = textBox.CaretIndex - 1;
                    // Example: "abc" with caret 2 becomes "ac". Setting Text moves the caret, so
                    // it is put back to 1.
                    textBox.Text = textBox.Text.Remove(index, 1);
                    textBox.CaretIndex = index;
                }
                return;
            }
            var passwordBox = Keyboard.FocusedElement as PasswordBox;
            if (passwordBox != null && passwordBox.Password.Length > 0)
            {
                // Removes the last character, whatever the caret position.
                passwordBox.Password = passwordBox.Password.Substring(0, passwordBox.Password.Length - 1);
            }
        }
    }
}
