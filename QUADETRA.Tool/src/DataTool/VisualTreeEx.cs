/*
 * Walks up the visual tree from an element's parent and returns the first ancestor of type T, or
 * null at the root; the starting element itself is never returned.
 */
using System.Windows;
using System.Windows.Media;

namespace LorveZo.Tool.DataTool
{
    /// <summary>
    /// 可视树扩展方法
    /// </summary>
    internal static class VisualTreeEx
    {
        /// <summary>
        /// 向上查找指定类型的父级元素
        /// </summary>
        public static T GetAncestor<T>(this DependencyObject source) where T : DependencyObject
        {
            do
            {
                source = VisualTreeHelper.GetParent(source);
            } while (source != null && !(source is T));
            return source as T;
        }
    }
}
