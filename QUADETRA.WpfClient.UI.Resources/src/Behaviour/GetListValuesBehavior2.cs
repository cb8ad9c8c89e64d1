/*
 * Collects the SeatDTOViewModel of each checked CheckBox into the ListValues list. Checked adds
 * the box's DataContext if it is not already present, and Unchecked removes it. The class and
 * ListValues carry MEF Export attributes, the property under both its own type and the contract
 * name "ListValues".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using LorveZo.DataTransportObject.Hall;


namespace WpfClient.UI.Resources.Behaviour
{
    [Export]
    public class GetListValuesBehavior2 : Behavior<CheckBox>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.Checked += new RoutedEventHandler(AssociatedObject_Checked);
            this.AssociatedObject.Unchecked += new RoutedEventHandler(AssociatedObject_Unchecked);
            // Each attach starts a new empty list. A box that is already checked when attached
            // raises no Checked event, so its item is not added.
            ListValues = new List<SeatDTOViewModel>();
        }


        void AssociatedObject_Unchecked(object sender, RoutedEventArgs e)
        {
            // A DataContext that is not a SeatDTOViewModel yields null, which is then added or
            // removed like any other item.
            SeatDTOViewModel model = (sender as CheckBox).DataContext as SeatDTOViewModel;
            // Contains and Remove use the view model's own equality, not an Id match.
            if (ListValues.Contains(model))
                ListValues.Remove(model);
        }

        void AssociatedObject_Checked(object sender, RoutedEventArgs e)
        {

            SeatDTOViewModel model = (sender as CheckBox).DataContext as SeatDTOViewModel;
            if (!ListValues.Contains(model))
                ListValues.Add(model);
        }


        [Export]
        [Export("ListValues",typeof(List<SeatDTOViewModel>))]
        public List<SeatDTOViewModel> ListValues
        {
            get { return (List<SeatDTOViewModel>)GetValue(ListValuesProperty); }
            set { SetValue(ListValuesProperty, value); }
        }

        public static readonly DependencyProperty ListValuesProperty = DependencyProperty.Register(
            "ListValues", typeof(object), typeof(GetListValuesBehavior2), new PropertyMetadata(null, onchanged));

        private static void onchanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
      
        }
        /// <summary>
        /// 当前选中的值你
        /// </summary>
        public object CurrentSelectedValues
        {
            get { return GetValue(CurrentSelectedValuesProperty); }
            set { SetValue(CurrentSelectedValuesProperty, value); }
        }


        public static readonly DependencyProperty CurrentSelectedValuesProperty = DependencyProperty.Register(
            "CurrentSelectedValues", typeof(object), typeof(GetListValuesBehavior2), new PropertyMetadata(default(object)));


    }
}
