/*
 * Casts each element of a non-generic IEnumerable to T into a new list, in order; an element that
 * is not a T throws InvalidCastException.
 */
using System.Collections;
using System.Collections.Generic;

namespace System.Collections
{
    public static class IEnumerableExtension
    {
        public static List<T> ToList<T>(this IEnumerable IEnumerable)
        {
            List<T> tempList = new List<T>();
            foreach (var item in IEnumerable)
            {
                tempList.Add((T)item);
            }
            return tempList;
        }
    }
}
