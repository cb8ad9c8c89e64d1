/*
 * Runs a bound command with a null parameter whenever the TextBox's keyboard focus changes, both
 * on gaining and on losing focus, since the event's new value is never checked. CanExecute is not
 * consulted.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace WpfClient.UI.Resources.Behaviour
{
    /// <summary>
    /// 当前控件获取焦点时触发对应的回调命令
    /// </summary>
    public class IsKeyboardFocusedChangedBehavior2 : Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            this.AssociatedObject.IsKeyboardFocusedChanged += AssociatedObject_IsKeyboardFocusedChanged;
        }

        private void AssociatedObject_IsKeyboardFocusedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.FocusableChangedommand.Execute(null);
        }

        /// <summary>
        /// The field name differs, but bindings must use the registered name
        /// "FocusableChangedommand".
        /// </summary>
        public static readonly DependencyProperty MyPropertyProperty =
            DependencyProperty.Register("FocusableChangedommand", typeof(ICommand), typeof(IsKeyboardFocusedChangedBehavior2));

        public ICommand FocusableChangedommand
        {
            get { return (ICommand)GetValue(MyPropertyProperty); }
            set { SetValue(MyPropertyProperty, value); }
        }
    }
}
