/*
 * Closes the window that contains the attached button when the button is clicked. It finds that
 * window by walking up the visual tree with the GetAncestor extension and caches it in a field, so
 * later clicks reuse it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using WpfClient.UI.Resources.Converter;

namespace WpfClient.UI.Resources.Behaviour
{
    public class CloseWindowBehavior : Behavior<Button>
    {
        /// <summary>
        /// Cached ancestor window; it stays null until a lookup finds one.
        /// </summary>
        private Window Window;

        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.Click += new System.Windows.RoutedEventHandler(AssociatedObject_Click);
           // The window is looked up at attach time, and again on click if the button was not
           // yet in a window's visual tree then.
           Window = this.AssociatedObject.GetAncestor<Window>();
        }

        void AssociatedObject_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Window = this.Window ?? this.AssociatedObject.GetAncestor<Window>();
            this.Window.Close();
        }

        /// <summary>
        /// Attached property OwnerWindow, null by default, which can be set on any element through
        /// the static accessors below.
        /// </summary>
        public static readonly DependencyProperty OwnerWindowProperty =
            DependencyProperty.RegisterAttached("OwnerWindow", typeof(Window), 
            typeof(CloseWindowBehavior), new PropertyMetadata(null));

        public static Window GetOwnerWindow(DependencyObject obj)
        {
            return (Window)obj.GetValue(OwnerWindowProperty);
        }

        public static void SetOwnerWindow(DependencyObject obj, Window value)
        {
            obj.SetValue(OwnerWindowProperty, value);
        }
    }
}
