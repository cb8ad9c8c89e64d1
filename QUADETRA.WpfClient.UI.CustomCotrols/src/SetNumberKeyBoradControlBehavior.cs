/*
 * Lets a TextBox make itself the target of a NumberKeyBoardControl: while attached, each time the
 * box gains focus it is assigned to that keypad's InputTextBox. That assignment focuses the box
 * and makes it receive the keypad's simulated keystrokes. Several boxes can share one keypad this
 * way, and the one focused last is the target.
 */
using System.Windows.Interactivity;
using System.Windows.Controls;
using System.Windows;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    public class SetNumberKeyBoradControlBehavior : Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            UIElement element = AssociatedObject;
            if (element != null)
            {
                // Subscribing on attach and unsubscribing in OnDetaching keeps the handler from
                // outliving the behavior.
                element.GotFocus += Element_GotFocus;
            }
            base.OnAttached();
        }

        /// <summary>
        /// 把窗口中要调用虚拟键盘的TextBox的Name赋值给NumberKeyBoardControl.InputTextBox
        /// 设置当前输入框为NumberKeyBoardControl.InputTextBox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Element_GotFocus(object sender, RoutedEventArgs e)
        {
            // With no keypad bound, focus changes are ignored.
            if (NumberKeyBoardControl != null)
            {
                NumberKeyBoardControl.InputTextBox = sender as TextBox;
            }
        }

        protected override void OnDetaching()
        {
            UIElement element = AssociatedObject;
            if (element != null)
            {
                element.GotFocus -= Element_GotFocus;
            }
            base.OnDetaching();
        }

        /// <summary>
        /// 获取NumberKeyBoardControl实例
        /// </summary>
        public NumberKeyBoardControl NumberKeyBoardControl
        {
            get { return (NumberKeyBoardControl)GetValue(NumberKeyBoardControlProperty); }
            set { SetValue(NumberKeyBoardControlProperty, value); }
        }

        public static readonly DependencyProperty NumberKeyBoardControlProperty =
            DependencyProperty.Register("NumberKeyBoardControl", typeof(NumberKeyBoardControl), typeof(SetNumberKeyBoradControlBehavior), new PropertyMetadata());


    }
}
