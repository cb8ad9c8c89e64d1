/*
 * Minimizes the application's main window when the attached button is clicked, whichever window
 * the button itself sits in, by setting the state of Application.Current.MainWindow.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using WpfClient.UI.Resources.Converter;

namespace WpfClient.UI.Resources.Behaviour
{
    public class MiniWindowBehavior : Behavior<Button>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.Click += new System.Windows.RoutedEventHandler(AssociatedObject_Click);
        }

        void AssociatedObject_Click(object sender, System.Windows.RoutedEventArgs e)
        {

            Application.Current.MainWindow.WindowState = System.Windows.WindowState.Minimized;

        }
    }
}
