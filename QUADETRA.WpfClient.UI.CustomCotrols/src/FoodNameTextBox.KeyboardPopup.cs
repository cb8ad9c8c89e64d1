using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    public partial class FoodNameTextBox
    {
        /// <summary>
        /// Each string is one row with one button per character. The button label is the text that
        /// btn_Click appends.
        /// </summary>
        private static readonly string[] KeyRows = { "1234567890", "QWERTYUIOP", "ASDFGHJKL", "ZXCVBNM" };

        /// <summary>
        /// 点击输入框时弹出菜品名称键盘（数字、字母和 清除、←、关闭、确定），按键由 btn_Click 处理；
        /// 弹出层挂在 FindParentTopChildren 找到的 Grid 或 Canvas 上，找不到时不弹出
        /// </summary>
        private void NumberTextBox_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (myPopup != null)
            {
                myPopup.IsOpen = false;
            }
            // Parent is null for an element that only has a visual parent, for example inside a
            // template. In that case the visual parent is used.
            DependencyObject parent = this.Parent ?? VisualTreeHelper.GetParent(this);
            DependencyObject topParent = FindParentTopChildren(parent);
            gridParent = topParent as Grid;
            canvasParent = topParent as Canvas;
            if (gridParent == null && canvasParent == null)
            {
                return;
            }
            myPopup = new Popup
            {
                AllowsTransparency = true,
                PopupAnimation = PopupAnimation.Fade,
                StaysOpen = false,
                PlacementTarget = this,
                Placement = ConvertPlacement(PlaceMode)
            };
            // Removes the canvas left by an earlier opening, so repeated clicks do not add more
            // canvases to the host panel.
            if (outCanvas != null && outCanvas.Parent is Panel)
            {
                ((Panel)outCanvas.Parent).Children.Remove(outCanvas);
            }
            outCanvas = new Canvas { Name = "CustomerCan" };
            outCanvas.Children.Add(myPopup);
            if (gridParent != null)
            {
                gridParent.Children.Add(outCanvas);
            }
            else
            {
                canvasParent.Children.Add(outCanvas);
            }

            var keys = new StackPanel { Margin = new Thickness(5) };
            foreach (string row in KeyRows)
            {
                var line = new StackPanel { Orientation = Orientation.Horizontal };
                foreach (char c in row)
                {
                    line.Children.Add(CreateKey(c.ToString()));
                }
                keys.Children.Add(line);
            }
            var functions = new StackPanel { Orientation = Orientation.Horizontal };
            foreach (string key in new[] { "清除", "←", "关闭", "确定" })
            {
                var btn = CreateKey(key);
                // Function keys are twice the 50 width of a character key.
                btn.Width = 100;
                functions.Children.Add(btn);
            }
            keys.Children.Add(functions);
            myPopup.Child = new Border
            {
                Background = new SolidColorBrush(Color.FromRgb(205, 205, 205)),
                CornerRadius = new CornerRadius(5),
                BorderThickness = new Thickness(1),
                Child = keys
            };
            // StaysOpen is false, so a click outside the popup closes it again.
            if (!myPopup.IsOpen) myPopup.IsOpen = true;
        }

        private Button CreateKey(string key)
        {
            // The keys are not focusable, so clicking one does not take focus from the box. A
            // later refocus would clear the text when IsClearText is set.
            var btn = new Button
            {
                Width = 50,
                Height = 50,
                Margin = new Thickness(2),
                FontSize = 16,
                Content = key,
                Focusable = false,
                Background = new SolidColorBrush(Color.FromRgb(3, 195, 255))
            };
            btn.Click += btn_Click;
            return btn;
        }
    }
}
