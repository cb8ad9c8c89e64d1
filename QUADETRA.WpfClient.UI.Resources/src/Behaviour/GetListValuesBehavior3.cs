/*
 * Keeps a single-selection list of seat view models for a CheckBox. Checking the box sets
 * IsDeskChecked to false on each entry already in ListValues, empties the list and adds the box's
 * DataContext, so the list holds at most the last checked item. Unchecking removes that item if it
 * is present. The file also adds helpers for casting non-generic sequences and for merging lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Media;
using LorveZo.DataTransportObject.Hall;

namespace WpfClient.UI.Resources.Behaviour
{
    /// <summary>
    /// 单选【获取选中项】的行为
    /// </summary>
    public class GetListValuesBehavior3 : Behavior<CheckBox>
    {
        static void onchanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
             
        }

        /// <summary>
        /// The property is registered as object, but the ListValues wrapper casts to
        /// List&lt;SeatDTOViewModel&gt;, so any other stored value makes the getter throw
        /// InvalidCastException.
        /// </summary>
        public static readonly DependencyProperty ListValuesProperty =
            DependencyProperty.Register("ListValues", typeof(object), typeof(GetListValuesBehavior3),
                new PropertyMetadata(null, onchanged));

        /// <summary>
        /// MEF exports this property both under its type's default contract and under the contract
        /// name "ListValues".
        /// </summary>
        [Export]
        [Export("ListValues", typeof(List<SeatDTOViewModel>))]
        public List<SeatDTOViewModel> ListValues
        {
            get { return (List<SeatDTOViewModel>)GetValue(ListValuesProperty); }
            set { SetValue(ListValuesProperty, value); }
        }

        public static readonly DependencyProperty CurrentSelectedValuesProperty =
           DependencyProperty.Register("CurrentSelectedValues", typeof(object), typeof(GetListValuesBehavior3));

        public object CurrentSelectedValues
        {
            get { return GetValue(CurrentSelectedValuesProperty); }
            set { SetValue(CurrentSelectedValuesProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Checked += this.AssociatedObject_Checked;
            AssociatedObject.Unchecked += this.AssociatedObject_Unchecked;
            // This replaces any list assigned before attaching, so the handlers work on the list
            // created here.
            ListValues = new List<SeatDTOViewModel>();
        }

        private void AssociatedObject_Unchecked(object sender, RoutedEventArgs e)
        {
            // The item comes from the CheckBox's DataContext; a context of another type gives
            // null.
            var obj = (sender as CheckBox).DataContext as SeatDTOViewModel;
            if (ListValues.Contains(obj))
                ListValues.Remove(obj);
        }

        private void AssociatedObject_Checked(object sender, RoutedEventArgs e)
        {
            var obj = (sender as CheckBox).DataContext as SeatDTOViewModel;
            for (int i = 0; i < ListValues.Count; i++)
            {
                ListValues[i].IsDeskChecked = false;
            }
            ListValues.Clear(); 
            if (!ListValues.Contains(obj))
                ListValues.Add(obj);
        }
        /// <summary>
        /// Depth-first search: each child is tested and then searched in full before its next
        /// sibling, so the first match in that order is returned, or null when there is none.
        /// </summary>
        private childItem FindVisualChild<childItem>(DependencyObject obj)
            where childItem : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is childItem)
                    return (childItem)child;
                else
                {
                    childItem childOfChild = FindVisualChild<childItem>(child);
                    if (childOfChild != null)
                        return childOfChild;
                }
            }
            return null;
        }

    }

    public static class IEnumerableExtension
    {
        /// <summary>
        /// Casts each element of a non-generic sequence to T and throws InvalidCastException on the
        /// first element that isn't a T. T must be given explicitly.
        /// </summary>
        public static List<T> ToList<T>(this IEnumerable IEnumerable)
        {
            List<T> list = new List<T>();
            foreach (var item in IEnumerable)
            {
                list.Add((T)item);
            }
            return list;
        }

        /// <summary>
        /// Source is kept as it is, then the items of target that are not in source are appended,
        /// with duplicates dropped by Except using default equality. For example, [1, 2] merged
        /// with [2, 3, 3] gives [1, 2, 3].
        /// </summary>
        public static List<T> Merge<T>(this List<T> source, List<T> target)
        {
            List<T> list = new List<T>(source);
            list.AddRange(target.Except(source));
            return list;
        }
    }
}
