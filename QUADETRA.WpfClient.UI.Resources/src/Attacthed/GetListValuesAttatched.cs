/*
 * Declares a ListValues attached property that holds a List<object>. When its value changes, the
 * callback casts the target to ListBox and iterates that ListBox's SelectedItems.
 */
namespace WpfClient.UI.Resources.Attacthed
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;

    public class GetListValuesAttatched
    {
        /// <summary>
        /// Null is the default, so the callback first runs when a list is assigned.
        /// List&lt;object&gt; compares by reference, so assigning the same instance again, or
        /// adding to it, raises no change.
        /// </summary>
        public static readonly DependencyProperty ListValuesProperty = DependencyProperty.RegisterAttached("ListValues", typeof(List<object>), typeof(GetListValuesAttatched), new PropertyMetadata(null, OnValuesChanged));

        public static List<object> GetListValues(DependencyObject obj)
        {
            return (List<object>)obj.GetValue(ListValuesProperty);
        }

        public static void SetListValues(DependencyObject obj, List<object> value)
        {
            obj.SetValue(ListValuesProperty, value);
        }

        private static void OnValuesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ListBox listBox = d as ListBox;
            foreach (var v in listBox.SelectedItems)
            {
            }
        }
    }
}
