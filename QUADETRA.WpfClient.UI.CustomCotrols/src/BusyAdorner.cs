/*
 * Overlays a BusyChrome on the adorned element. The chrome is this adorner's only visual child,
 * uses the adorned element as its DataContext and is stretched over the full arranged bounds.
 * FireCancel raises the Cancel event for any subscribers.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    public class BusyAdorner : Adorner
    {
        public BusyChrome chrome;

        public event System.EventHandler Cancel;

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        public BusyAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            // Lets mouse input over the adorned area reach the chrome.
            IsHitTestVisible = true;

            chrome = new BusyChrome();
            chrome.DataContext = adornedElement;
            AddVisualChild(chrome);
        }

        public void FireCancel()
        {
            if (Cancel != null)
            {
                Cancel(this, System.EventArgs.Empty);
            }
        }
        /// <summary>
        /// The index is ignored because VisualChildrenCount always reports exactly one child.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return chrome;
        }

        protected override System.Windows.Size ArrangeOverride(System.Windows.Size arrangeBounds)
        {
            // The DataContext for the adorner is the adorned element.
            chrome.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }
    }
}
