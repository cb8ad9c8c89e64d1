/*
 * Keeps a running list of the SeatDTOViewModel items selected in a ListBox and publishes it
 * through ListValues on every SelectionChanged. Each change compares the current SelectedItems
 * with the snapshot from the previous change. Seats no longer selected are removed from the
 * running list by Id, and the current selection is then merged in through the Merge extension.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using LorveZo.DataTransportObject.Hall;

namespace WpfClient.UI.Resources.Behaviour
{
    public class GetListValuesBehavior : Behavior<ListBox>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.SelectionChanged += new SelectionChangedEventHandler(AssociatedObject_SelectionChanged);
        }







        /// <summary>
        /// selectedSeats keeps the selections added up across changes; lastSelection holds the ListBox
        /// selection seen last time, used to spot removals.
        /// </summary>
        private List<SeatDTOViewModel> selectedSeats=new List<SeatDTOViewModel>();
        private List<SeatDTOViewModel> lastSelection = new List<SeatDTOViewModel>();

        void AssociatedObject_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The full SelectedItems is read rather than the event's added and removed items, so
            // the diff below is taken against the previous snapshot.
            IList values = this.AssociatedObject.SelectedItems;
            List<SeatDTOViewModel> list = IEnumerableExtension.ToList<SeatDTOViewModel>(values);

           // Except relies on the seat view models' equality; every seat cleared in this
           // change is taken out of selectedSeats.
           var clearedSeats= lastSelection.Except(list).ToList();
            foreach (var old in clearedSeats)
            {
                // Matching by Id finds the stored entry even when it is a different object. If
                // Find returns null, Remove finds no null entry and removes nothing.
                selectedSeats.Remove(selectedSeats.Find((x)=>x.Id.Equals(old.Id)));
              
            }
            // The snapshot is kept for the next change's comparison.
            lastSelection = list;
            selectedSeats=selectedSeats.Merge(list);

         
            ListValues = selectedSeats;
        }
        public object ListValues
        {
            get { return GetValue(ListValuesProperty); }
            set { SetValue(ListValuesProperty, value); }
        }

        public static readonly DependencyProperty ListValuesProperty = DependencyProperty.Register(
            "ListValues", typeof(object), typeof(GetListValuesBehavior), new PropertyMetadata(null,onchanged));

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
            "CurrentSelectedValues", typeof(object), typeof(GetListValuesBehavior), new PropertyMetadata(default(object)));


    }
}
