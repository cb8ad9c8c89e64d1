/*
 * Handler signature for routed events that carry page-changed data.
 */
using System.Windows;

namespace WpfClient.Modules.CommonWindow.PagerControl
{
    public delegate void PageChangedRouteEventHandler(object sender, PageChangedEventArgs e);
}
