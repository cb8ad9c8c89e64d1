/*
 * Lets a borderless window be dragged by pressing the left mouse button on it, and centers the
 * window on screen when it first appears.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace  WpfClient.UI.Resources.Behaviour
{
    public class  NoBorderWindowMoveBehavior : Behavior<Window>
    {
        protected override void OnAttached()
        {
            // This only affects where the window first appears, so it must be set before the
            // window is shown.
            this.AssociatedObject.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.AssociatedObject.MouseLeftButtonDown += this.AssociatedObjectOnMouseLeftButtonDown;
        }

        private void AssociatedObjectOnMouseLeftButtonDown(object sender,
            MouseButtonEventArgs mouseButtonEventArgs)
        {
            // DragMove throws InvalidOperationException unless the left button is down, hence the
            // check.
            if (mouseButtonEventArgs.LeftButton == MouseButtonState.Pressed)
                this.AssociatedObject.DragMove();
        }

        protected override void OnDetaching()
        {
            this.AssociatedObject.MouseLeftButtonDown -= this.AssociatedObjectOnMouseLeftButtonDown;
        }
    }
}
