/*
 * Returns the nearest ancestor of type T above the given element by repeated
 * VisualTreeHelper.GetParent calls, or null once the top is passed. The element itself is never
 * returned.
 */
using System.Windows;
using System.Windows.Media;

namespace WpfClient.UI.Resources.Converter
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
