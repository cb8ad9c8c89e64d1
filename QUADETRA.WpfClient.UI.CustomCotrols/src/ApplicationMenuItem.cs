/*
 * A TabItem keyed to its own default style, so the theme's style for this type replaces the
 * ordinary tab item look.
 */
namespace LorveZo.WpfClient.UI.CustomCotrols
{
    using System.Windows;
    using System.Windows.Controls;

    public class ApplicationMenuItem : TabItem
    {

        static ApplicationMenuItem()
        {
            Control.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(ApplicationMenuItem),
                new FrameworkPropertyMetadata(typeof(ApplicationMenuItem)));
        }
    }
}
