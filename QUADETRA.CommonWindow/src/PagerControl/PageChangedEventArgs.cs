/*
 * Routed event data carrying the current page index after a page change.
 */
using System.Windows;

namespace WpfClient.Modules.CommonWindow.PagerControl
{
    public class PageChangedEventArgs : RoutedEventArgs
    {
        public int CurrentPageIndex { get; set; }
    }
}
