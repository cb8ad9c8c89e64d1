/*
 * Sorts an ObservableCollection in place by moving items one at a time, so bound views receive
 * Move notifications instead of a reset. Both Sort overloads build the ordered sequence with LINQ
 * and pass it to ApplySort.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;

namespace LorveZo.Tool.DataTool
{
    public class SortableObservableCollection<T> : ObservableCollection<T>
    {
        public SortableObservableCollection() { }
        public SortableObservableCollection(List<T> list) : base(list) { }
        public SortableObservableCollection(IEnumerable<T> collection) : base(collection) { }

        public void Sort<TKey>(Func<T, TKey> keySelector, ListSortDirection direction)
        {
            // A direction other than the two handled leaves the order unchanged.
            switch (direction)
            {
                case ListSortDirection.Ascending:
                    {
                        ApplySort(Items.OrderBy(keySelector));
                        break;
                    }
                case ListSortDirection.Descending:
                    {
                        ApplySort(Items.OrderByDescending(keySelector));
                        break;
                    }
            }
        }
        public void Sort<TKey>(Func<T, TKey> keySelector, IComparer<TKey> comparer)
        {
            ApplySort(Items.OrderBy(keySelector, comparer));
        }

        private void ApplySort(IEnumerable<T> sortedItems)
        {
            // Materialized first because the OrderBy query reads Items, which the Move calls below
            // change.
            var sortedItemsList = sortedItems.ToList();

            try
            {
                foreach (var item in sortedItemsList)
                {
                    // Trace for [3,1,2] ascending, target [1,2,3]: 1 moves from 1 to 0 giving
                    // [1,3,2], 2 moves from 2 to 1 giving [1,2,3], and 3 stays at 2. An exception
                    // stops the moves and is swallowed, leaving the order reached so far.
                    Move(IndexOf(item), sortedItemsList.IndexOf(item));
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
