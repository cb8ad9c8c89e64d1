/*
 * Extension that walks up the visual tree from an element and returns the first ancestor of type
 * T, or null once the root is passed. The starting element itself is never returned.
 */
using System.Windows;
using System.Windows.Media;

namespace WpfClient.UI.Resources.Behaviour
{
    static class VisualTreeEx
    {
        public static T GetAncestor<T>(this DependencyObject source) where T:DependencyObject
        {
            do
            {
                source = VisualTreeHelper.GetParent(source);
            } while (source != null && !(source is T));
            return source as T;
        }
    }
}
