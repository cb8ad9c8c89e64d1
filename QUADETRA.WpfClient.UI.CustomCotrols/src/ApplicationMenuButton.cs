/*
 * A Button whose static constructor points the default style key at its own type, so the theme's
 * style for this type defines its look.
 */
namespace LorveZo.WpfClient.UI.CustomCotrols
{
    using System.Windows;
    using System.Windows.Controls;

    public class ApplicationMenuButton : System.Windows.Controls.Button
    {

        static ApplicationMenuButton()
        {
            Control.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(ApplicationMenuButton),
                new FrameworkPropertyMetadata(typeof(ApplicationMenuButton)));
        }
    }
}
