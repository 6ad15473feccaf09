using System.Collections.Generic;

namespace PelbeNo.Web.Common.Interfaces
{
    /// <summary>
    /// Paging info for list.
    /// </summary>
    public interface IPagedList
    {
        /// <summary>
        /// Total number of pages.
        /// </summary>
        int PageCount { get; }

        /// <summary>
        /// Total number of entries.
        /// </summary>
        int TotalItemCount { get; }

        /// <summary>
        /// Index number of the page entries currently being displayed.
        /// </summary>
        int PageNumber { get; }

        /// <summary>
        /// Number of entries per page.
        /// </summary>
        int PageSize { get; }

        /// <summary>
        /// Whether there is a previous page.
        /// </summary>
        bool HasPreviousPage { get; }

        /// <summary>
        /// Whether there is a next page.
        /// </summary>
        bool HasNextPage { get; }

        /// <summary>
        /// Whether current page is first one.
        /// </summary>
        bool IsFirstPage { get; }

        /// <summary>
        /// Whether current page is last one.
        /// </summary>
        bool IsLastPage { get; }

        /// <summary>
        /// Number of the first entry
        /// </summary>
        int FirstItemOnPage { get; }

        /// <summary>
        /// Number of the last entry
        /// </summary>
        int LastItemOnPage { get; }

    }

    /// <summary>
    /// Strongly-typed paging enumeration.
    /// </summary>
    /// <typeparam name="T">Type of listed entry.</typeparam>
    public interface IPagedList<out T> : IPagedList, IEnumerable<T>
    {
        /// <summary>
        /// Indexed access to one of the entries in current list.
        /// </summary>
        /// <param name="index">Entry number in the list.</param>
        /// <returns>The entry at the <paramref name="index"/>.</returns>
        T this[int index] { get; }

        /// <summary>
        /// Number of entries in the list.
        /// </summary>
        int Count { get; }

    }

}
