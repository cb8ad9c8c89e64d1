using System;
using System.Windows;

namespace LorveZo.WpfClient.UI.CustomCotrols.Wizard
{
    /// <summary>
    /// Routed event arguments for wizard page events; the code that raises the event reads Cancel
    /// afterwards.
    /// </summary>
    public class CancelRoutedEventArgs : RoutedEventArgs
    {
        public CancelRoutedEventArgs(RoutedEvent routedEvent) : base(routedEvent) { }

        public CancelRoutedEventArgs(RoutedEvent routedEvent, Object source) : base(routedEvent, source) { }

        /// <summary>
        /// get or set whether allow the page to be cancled.
        /// </summary>
        public Boolean Cancel { get; set; }
    }
}
