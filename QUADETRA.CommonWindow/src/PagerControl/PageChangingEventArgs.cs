/*
 * Routed event data for a pending page change: old index, new index, and a settable IsCancel flag.
 */
using System.Windows;

namespace WpfClient.Modules.CommonWindow.PagerControl
{    
    public class PageChangingEventArgs : RoutedEventArgs
    {
        public int OldPageIndex { get; set; }
        public int NewPageIndex { get; set; }
        public bool IsCancel { get; set; }
    }
}
