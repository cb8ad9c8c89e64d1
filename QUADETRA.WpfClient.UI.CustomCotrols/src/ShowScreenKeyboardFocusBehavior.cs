/*
 * Behaviour that attaches the shared keyboard on any mouse button press over its element, without
 * checking EnableScreenboard. It never hides the keyboard itself; the manager's window click
 * handler does that.
 */
using System;
using System.Windows;
using System.Windows.Interactivity;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    public class ShowScreenKeyboardFocusBehavior : Behavior<UIElement>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            var element = AssociatedObject;
            if (element != null)
            {
                // Removing first keeps one subscription if OnAttached runs again.
                element.PreviewMouseDown -= Ele_GotFocus;
                element.PreviewMouseDown += Ele_GotFocus;
            }
        }

        private void Ele_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any exception thrown by Attach is discarded, so a press never fails because of
                // the keyboard.
                ScreenKeyboardManager.Attach(AssociatedObject);
            }
            catch (Exception) { }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            var element = AssociatedObject;
            if (element != null)
            {
                element.PreviewMouseDown -= Ele_GotFocus;
            }
        }
    }
}
