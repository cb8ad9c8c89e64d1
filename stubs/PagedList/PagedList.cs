// Stand-in for the PagedList library: one page of a sequence (IPagedList<T>, PagedList<T>) with its page
// number, page size, total item count and page count, and the ToPagedList extension that builds it.
namespace PagedList
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>One page of a larger sequence, with the figures needed to page through it.</summary>
    public interface IPagedList<out T> : IEnumerable<T>
    {
        /// <summary>Number of pages in the whole sequence (0 when it is empty).</summary>
        int PageCount { get; }

        /// <summary>Number of items in the whole sequence.</summary>
        int TotalItemCount { get; }

        /// <summary>One-based number of this page.</summary>
        int PageNumber { get; }

        /// <summary>Largest number of items a page holds.</summary>
        int PageSize { get; }
    }

    /// <summary>
    /// The items of page <see cref="PageNumber"/> of a sequence. A queryable source is counted and paged with
    /// Count / Skip / Take, so a database query fetches only that page.
    /// </summary>
    public class PagedList<T> : IPagedList<T>
    {
        private readonly List<T> subset;

        public PagedList(IQueryable<T> superset, int pageNumber, int pageSize)
        {
            if (pageNumber < 1)
            {
                throw new ArgumentOutOfRangeException("pageNumber", pageNumber, "PageNumber cannot be below 1.");
            }
            if (pageSize < 1)
            {
                throw new ArgumentOutOfRangeException("pageSize", pageSize, "PageSize cannot be less than 1.");
            }
            this.TotalItemCount = superset == null ? 0 : superset.Count();
            this.PageSize = pageSize;
            this.PageNumber = pageNumber;
            this.PageCount = this.TotalItemCount > 0 ? (int)Math.Ceiling(this.TotalItemCount / (double)pageSize) : 0;
            this.subset = superset == null || this.TotalItemCount == 0
                ? new List<T>()
                : (pageNumber == 1 ? superset.Take(pageSize) : superset.Skip((pageNumber - 1) * pageSize).Take(pageSize)).ToList();
        }

        public PagedList(IEnumerable<T> superset, int pageNumber, int pageSize)
            : this(superset == null ? null : superset.AsQueryable(), pageNumber, pageSize)
        {
        }

        public int PageCount { get; private set; }

        public int TotalItemCount { get; private set; }

        public int PageNumber { get; private set; }

        public int PageSize { get; private set; }

        public IEnumerator<T> GetEnumerator()
        {
            return this.subset.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    /// <summary>Builds a page of a sequence or query.</summary>
    public static class PagedListExtensions
    {
        public static IPagedList<T> ToPagedList<T>(this IEnumerable<T> superset, int pageNumber, int pageSize)
        {
            return new PagedList<T>(superset, pageNumber, pageSize);
        }

        public static IPagedList<T> ToPagedList<T>(this IQueryable<T> superset, int pageNumber, int pageSize)
        {
            return new PagedList<T>(superset, pageNumber, pageSize);
        }
    }
}
