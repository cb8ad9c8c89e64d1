/*
 * Behaviour that shows the shared keyboard when its element gets focus or a left-button press, and
 * hides it when focus leaves. Each action runs only while EnableScreenboard is true on that
 * element. OnDetaching removes the same three handlers that OnAttached adds.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    public class ShowScreenKeyboardBehavior:Behavior<UIElement>
    {
        protected override void OnAttached()
        {
            var element = AssociatedObject;
            if (element != null)
            {
                element.GotFocus += UIElement_GotFocus;
                element.LostFocus += UIElement_LostFocus;
                element.PreviewMouseLeftButtonDown += Element_PreviewMouseLeftButtonDown;
            }
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            var element = AssociatedObject;
            if (element != null)
            {
                element.GotFocus -= UIElement_GotFocus;
                element.LostFocus -= UIElement_LostFocus;
                element.PreviewMouseLeftButtonDown -= Element_PreviewMouseLeftButtonDown;
            }
            base.OnDetaching();
        }

        private void ShowScreenboard(UIElement element)
        {
            // Attach re-runs on every press, which moves the window's click handler and
            // repositions the keyboard each time.
            if (ScreenKeyboardManager.GetEnableScreenboard(element))
            {
                ScreenKeyboardManager.Attach(element);
            }
        }

		private void HideScreenboard(UIElement element)
		{
			// Detach hides the shared keyboard whichever element it was shown for.
			if (ScreenKeyboardManager.GetEnableScreenboard(element))
			{
				ScreenKeyboardManager.Detach(element);
			}
		}

        private void UIElement_GotFocus(object sender, RoutedEventArgs e)
        {
            ShowScreenboard(sender as UIElement);
        }

        private void UIElement_LostFocus(object sender, RoutedEventArgs e)
        {
            HideScreenboard(sender as UIElement);
        }

        private void Element_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ShowScreenboard(sender as UIElement);
        }
    }
}
