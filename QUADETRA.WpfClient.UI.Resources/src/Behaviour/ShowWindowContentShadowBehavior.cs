/*
 * Hides the attached Grid as soon as the behavior attaches and looks up the window that contains
 * it, keeping that window in a field. It also registers an OwnerWindow attached property with
 * static get and set accessors.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using WpfClient.UI.Resources.Converter;

namespace WpfClient.UI.Resources.Behaviour
{
    public class ShowWindowContentShadowBehavior : Behavior<Grid>
    {
        private Window Window;

        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.Visibility = Visibility.Collapsed;
            // GetAncestor gives null when the Grid is not yet inside a window's visual tree at
            // attach time.
            Window = this.AssociatedObject.GetAncestor<Window>();
        }

        public static readonly DependencyProperty OwnerWindowProperty =
            DependencyProperty.RegisterAttached("OwnerWindow", typeof(Window), 
            typeof(ShowWindowContentShadowBehavior), new PropertyMetadata(null));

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
