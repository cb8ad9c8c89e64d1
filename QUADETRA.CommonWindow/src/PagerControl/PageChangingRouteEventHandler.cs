/*
 * Handler signature for routed events that carry page-changing data.
 */
using System.Windows;

namespace WpfClient.Modules.CommonWindow.PagerControl
{
    public delegate void PageChangingRouteEventHandler(object sender,PageChangingEventArgs e);
}
