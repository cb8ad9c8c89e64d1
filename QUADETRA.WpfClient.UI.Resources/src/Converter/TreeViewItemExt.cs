/*
 * Counts the TreeViewItem ancestors of a TreeViewItem, giving 0 for a root item and 2 for a
 * grandchild.
 */
using System.Windows.Controls;
namespace WpfClient.UI.Resources.Converter
{
    public static class TreeViewItemExt
    {
        public static int GetDepth(this TreeViewItem item)
        {
            int depth = 0;
            while ((item = item.GetAncestor<TreeViewItem>()) != null)
            {
                ++depth;
            }
            return depth;
        }
    }
}
