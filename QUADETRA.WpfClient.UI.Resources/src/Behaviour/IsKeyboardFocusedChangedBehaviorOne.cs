/*
 * Runs one of two bound commands when the TextBox gains or loses keyboard focus. Mark is passed as
 * the parameter, so one command shared by several boxes can tell which box raised it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace WpfClient.UI.Resources.Behaviour
{
    /// <summary>
    /// 当文本框失去焦点或者获取焦点时触发对应的回调命令
    /// </summary>
    public class IsKeyboardFocusedChangedBehaviorOne : Behavior<TextBox>
    {
        public static readonly DependencyProperty UnFocusableChangedommandProperty =
            DependencyProperty.Register("UnFocusableChangedommand", typeof(ICommand),
                typeof(IsKeyboardFocusedChangedBehaviorOne));

        /// <summary>
        /// This is the command run on focus gain; bindings must use the registered name
        /// "FocusableChangedommand", not the field name.
        /// </summary>
        public static readonly DependencyProperty MyPropertyProperty =
            DependencyProperty.Register("FocusableChangedommand", typeof(ICommand), typeof(IsKeyboardFocusedChangedBehaviorOne));

        /// <summary>
        /// A free string handed unchanged to whichever command runs; it is null when unset.
        /// </summary>
        public static readonly DependencyProperty MarkProperty =
            DependencyProperty.Register("Mark", typeof(string), typeof(IsKeyboardFocusedChangedBehaviorOne));

        protected override void OnAttached()
        {
            // Subscribing here means focus changes that happen before the behavior is attached are
            // not reported.
            this.AssociatedObject.IsKeyboardFocusedChanged += AssociatedObject_IsKeyboardFocusedChanged;
        }

        /// <summary>
        /// Branches on the event's new value, not on IsFocused. Both commands must be set, since a
        /// null one throws. Mark is passed to both, and CanExecute is never consulted.
        /// </summary>
        private void AssociatedObject_IsKeyboardFocusedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
                this.FocusableChangedommand.Execute(Mark);
            else
                UnFocusableChangedommand.Execute(Mark);
        }

        public ICommand UnFocusableChangedommand
        {
            get { return (ICommand)GetValue(UnFocusableChangedommandProperty); }
            set { SetValue(UnFocusableChangedommandProperty, value); }
        }

        public ICommand FocusableChangedommand
        {
            get { return (ICommand)GetValue(MyPropertyProperty); }
            set { SetValue(MyPropertyProperty, value); }
        }

        public string Mark
        {
            get { return (string)GetValue(MarkProperty); }
            set { SetValue(MarkProperty, value); }
        }
    }
}
