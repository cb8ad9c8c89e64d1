/*
 * Shuts down the whole application when the attached button is clicked, by calling Shutdown on the
 * current Application, not by closing just the window that holds the button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using WpfClient.UI.Resources.Converter;

namespace WpfClient.UI.Resources.Behaviour
{
    public class CloseMainWindowBehavior : Behavior<Button>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.Click += new System.Windows.RoutedEventHandler(AssociatedObject_Click);
        }

        void AssociatedObject_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }
    }
}
