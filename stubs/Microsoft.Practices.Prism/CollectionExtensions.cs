// Stand-in for Prism 4's Microsoft.Practices.Prism.CollectionExtensions: AddRange adds every item
// of a sequence to a collection, one by one, and returns the collection.
namespace Microsoft.Practices.Prism
{
    using System.Collections.Generic;

    public static class CollectionExtensions
    {
        public static ICollection<T> AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
            return collection;
        }
    }
}
