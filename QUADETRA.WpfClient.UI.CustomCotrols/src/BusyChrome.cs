using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    /// <summary>
    /// BusyAdorner 画在被装饰元素上的忙碌遮罩：半透明底、提示文字和取消按钮，取消按钮经 BusyAdorner.FireCancel 报告
    /// </summary>
    public class BusyChrome : ContentControl
    {
        public BusyChrome()
        {
            var cancel = new Button { Content = "取消", Margin = new Thickness(0, 8, 0, 0), HorizontalAlignment = HorizontalAlignment.Center };
            cancel.Click += (s, e) =>
            {
                // Only the direct visual parent is checked, so the click is reported only when the
                // chrome sits straight under a BusyAdorner.
                var adorner = VisualTreeHelper.GetParent(this) as BusyAdorner;
                if (adorner != null)
                {
                    adorner.FireCancel();
                }
            };
            var panel = new StackPanel { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
            panel.Children.Add(new TextBlock { Text = "正在处理，请稍候...", Foreground = Brushes.White, FontSize = 16 });
            panel.Children.Add(cancel);
            // Alpha 0x7F is about half opacity, so the adorned element stays visible under the
            // black.
            Content = new Grid { Background = new SolidColorBrush(Color.FromArgb(0x7F, 0, 0, 0)), Children = { panel } };
        }
    }
}
