/*
 * A Separator whose default style key is its own type, so the theme's matching style defines its
 * appearance, not the standard one.
 */
namespace LorveZo.WpfClient.UI.CustomCotrols
{
    using System.Windows;
    using System.Windows.Controls;

    public class ApplicationMenuSeparator : Separator
    {

        static ApplicationMenuSeparator()
        {
            Control.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(ApplicationMenuSeparator),
                new FrameworkPropertyMetadata(typeof(ApplicationMenuSeparator)));
        }
    }
}
